using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// A set of items to pick from at random, each as often as its weight: an item of weight 2
    /// comes up twice as often as one of weight 1.
    /// </summary>
    public class RandomBucket<T>
    {
        private PixRandom random;
        private List<T> items = new List<T>();
        private List<int> weights = new List<int>();
        private int totalWeight;

        /// <summary>
        /// A bucket that picks with PixGame.Random.
        /// </summary>
        public RandomBucket() : this(PixGame.Random)
        {
        }

        /// <summary>
        /// A bucket that picks with the given random source.
        /// </summary>
        public RandomBucket(PixRandom random)
        {
            this.random = random;
        }

        /// <summary>
        /// Adds an item of weight 1 and returns this bucket.
        /// </summary>
        public RandomBucket<T> Add(T item)
        {
            return Add(item, 1);
        }

        /// <summary>
        /// Adds an item with a weight and returns this bucket.
        /// </summary>
        public RandomBucket<T> Add(T item, int weight)
        {
            items.Add(item);
            weights.Add(weight);
            totalWeight += weight;
            return this;
        }

        /// <summary>
        /// Picks an item at random by weight.
        /// </summary>
        public T Choose()
        {
            int pick = random.Next(totalWeight);
            int i = 0;
            while (pick >= weights[i])
            {
                pick -= weights[i];
                i++;
            }
            return items[i];
        }
    }
}
