using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// Keeps released objects for reuse, so they are not allocated again.
    /// </summary>
    public class ObjectPool<T> where T : new()
    {
        private Stack<T> freeObjects = new Stack<T>();

        /// <summary>
        /// Creates the pool with initialCount objects ready.
        /// </summary>
        public ObjectPool(int initialCount)
        {
            for (int i = 0; i < initialCount; i++)
            {
                freeObjects.Push(new T());
            }
        }

        /// <summary>
        /// Takes a free object, or makes a new one when none is free.
        /// </summary>
        public T ObtainObject()
        {
            return freeObjects.Count > 0 ? freeObjects.Pop() : new T();
        }

        /// <summary>
        /// Gives an object back to the pool.
        /// </summary>
        public void ReleaseObject(T obj)
        {
            freeObjects.Push(obj);
        }
    }
}
