using System.Collections.Generic;

namespace Candy
{
    /// <summary>
    /// One way of combining wardrobe items: the items that must be selected, and the item,
    /// costume or message it gives.
    /// </summary>
    public class WardrobeRecipe
    {
        /// <summary>
        /// Checked in list order by the wardrobe. The hint recipes come last so that a recipe that
        /// makes something wins a tie for the best partial match.
        /// </summary>
        public static List<WardrobeRecipe> Recipes { get; private set; }

        static WardrobeRecipe()
        {
            // Tools such as the tin foil, scissors, knife and paint are left out of UsedItems, so
            // they stay in the wardrobe for the next recipe.
            Recipes = new List<WardrobeRecipe>()
            {
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Santa Hat", "Black Spray Paint" },
                    UsedItems = new List<string>() { "Santa Hat" },
                    ProducedItem = new BlackHat()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Mr. Peabody's Cape", "Scissors" },
                    UsedItems = new List<string>() { "Mr. Peabody's Cape" },
                    ProducedItem = new ShortBlackCape()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Small Cardboard Box", "Heavy Duty Tin Foil" },
                    UsedItems = new List<string>() { "Small Cardboard Box" },
                    ProducedItem = new SmallMetalicBox()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Big Cardboard Box", "Heavy Duty Tin Foil" },
                    UsedItems = new List<string>() { "Big Cardboard Box" },
                    ProducedItem = new BigMetalicBox()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Small Cardboard Box", "Serrated Knife" },
                    UsedItems = new List<string>() { "Small Cardboard Box" },
                    ProducedItem = new SmallBoxWithEyes()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Box with Holes", "Heavy Duty Tin Foil" },
                    UsedItems = new List<string>() { "Box with Holes" },
                    ProducedItem = new MetalicBoxWithEyes()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Head-Sized Shiny Box", "Serrated Knife" },
                    UsedItems = new List<string>() { "Head-Sized Shiny Box" },
                    ProducedItem = new MetalicBoxWithEyes()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Body-Sized Shiny Box", "Head-Sized Shiny Box" },
                    ProducedItem = new MetalicBoxes()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Foil-Covered Boxes", "Serrated Knife" },
                    UsedItems = new List<string>() { "Foil-Covered Boxes" },
                    ProducedItem = new MetalicBoxesWithEyes()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Body-Sized Shiny Box", "Robot Head" },
                    ProducedItem = new MetalicBoxesWithEyes()
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Black Hat", "Broom", "Black Coat" },
                    ProducedCostume = "Witch"
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Robot Parts", "X-Mas Lights" },
                    ProducedCostume = "Robot"
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Eye Patch", "Red Sash", "Toy Saber" },
                    ProducedCostume = "Pirate"
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Clean White Sheet", "Scissors" },
                    UsedItems = new List<string>() { "Clean White Sheet" },
                    ProducedCostume = "Ghost"
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Cowboy Hat", "Red Bandana", "Leather Tool Belt", "Water Pistol" },
                    ProducedCostume = "Bandit"
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Full Body Unitard", "Short Black Cape", "Utility Belt", "Masquerade Mask" },
                    ProducedCostume = "Caped Crusader"
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Mr. Peabody's Cape", "Full Body Unitard" },
                    ProduceMessage = "That cape is way too long.\nMy brother would trip on it."
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Santa Hat", "Broom" },
                    ProduceMessage = "A witch in a Santa Hat?\nThe hat should be black."
                },
                new WardrobeRecipe()
                {
                    RequiredItems = new List<string>() { "Big Cardboard Box", "Small Cardboard Box" },
                    ProduceMessage = "Plain old boxes won't do.\nThey should look like metal."
                }
            };
        }

        /// <summary>
        /// The names of the items that must all be selected, and nothing else.
        /// </summary>
        public List<string> RequiredItems { get; set; }
        /// <summary>
        /// The names of the items used up; null uses up every required item.
        /// </summary>
        public List<string> UsedItems { get; set; }
        public WardrobeItem ProducedItem { get; set; }
        /// <summary>
        /// The name of the costume made, as in Costume.Costumes.
        /// </summary>
        public string ProducedCostume { get; set; }
        /// <summary>
        /// A hint shown instead of making anything; nothing is used up.
        /// </summary>
        public string ProduceMessage { get; set; }
    }
}
