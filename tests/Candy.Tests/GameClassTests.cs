/*
 * Exercises the Candy game's own classes on the shared game: wardrobe recipes, doorbell visits,
 * Peabody's lines, scaring the treehouse kid and street kids, and the crow that takes a dropped
 * item. Each test makes an InGame on a fresh temporary save with StartGame. It then drives it by
 * updating the scene at 30 frames a second through Run, or by feeding presses into the shared
 * input manager through Click. Outcomes are read from text bubbles, popup text, objects found in
 * the scene, and save keys with prefixes such as "Created", "MadeCostume" and "Removed". Dispose
 * hands the shared UI and input back idle after every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AdventureLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so Dispose runs once
    /// per test.
    /// </summary>
    public class GameClassTests : IDisposable
    {
        /// <summary>
        /// A started game on a fresh save, past the intro.
        /// </summary>
        private static InGame StartGame()
        {
            // Touching the fixture loads the game before the save path is set and the InGame is
            // made.
            Assert.NotNull(GameFixture.Game);
            // A random directory name gives each call a save path that no earlier test has
            // written.
            PixSaveState.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Save.xml");
            InGame game = new InGame() { PlayedIntro = true };
            game.Start();
            return game;
        }

        /// <summary>
        /// Leaves the shared UI, input and sound as the other tests expect them: no popups, no state
        /// UI, nothing held and the finished sounds back in the pool, as the host's frame does.
        /// </summary>
        public void Dispose()
        {
            // Skipped when there is no InGame instance.
            if (InGame.Instance != null)
            {
                InGame.Instance.CloseAllPopups();
                InGame.Instance.Stop();
            }
            PixInputManager inputManager = PixGame.InputManager;
            // Two empty frames clear both the current and the previous input, so nothing reads as
            // held or newly released in the next test.
            inputManager.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
            inputManager.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
            FrameworkDispatcher.Update();
        }

        /// <summary>
        /// Every wardrobe item by name: the ones lying in the rooms (and the pistol a kid drops),
        /// then the ones only recipes make.
        /// </summary>
        private static Dictionary<string, Func<WardrobeItem>> WardrobeItems(out List<string> worldItems)
        {
            // These are factories rather than items, so every Combine gets fresh copies.
            Func<WardrobeItem>[] world =
            {
                () => new SantaHat(), () => new BlackPaint(), () => new Broom(), () => new BlackCoat(),
                () => new BlackCape(), () => new Scissors(), () => new SmallBox(), () => new BigBox(),
                () => new TinFoil(), () => new SerratedKnife(), () => new XMasLights(), () => new EyePatch(),
                () => new RedSash(), () => new Saber(), () => new WhiteSheet(), () => new CowboyHat(),
                () => new Bandana(), () => new Belt(), () => new WaterPistol(), () => new BlackUnitard(),
                () => new UtilityBelt(), () => new MasqueradeMask()
            };
            Func<WardrobeItem>[] created =
            {
                () => new BlackHat(), () => new ShortBlackCape(), () => new BigMetalicBox(), () => new SmallMetalicBox(),
                () => new MetalicBoxes(), () => new MetalicBoxWithEyes(), () => new MetalicBoxesWithEyes(),
                () => new SmallBoxWithEyes()
            };
            Dictionary<string, Func<WardrobeItem>> items = new Dictionary<string, Func<WardrobeItem>>();
            worldItems = new List<string>();
            foreach (Func<WardrobeItem> make in world)
            {
                // Each factory runs twice only to read the item's Name. A later factory with the
                // same Name replaces the earlier one.
                items[make().Name] = make;
                worldItems.Add(make().Name);
            }
            foreach (Func<WardrobeItem> make in created)
            {
                // Created items stay out of worldItems, so the first test has to find a recipe
                // that makes each of them.
                items[make().Name] = make;
            }
            return items;
        }

        /// <summary>
        /// Presses and releases an input, letting the wardrobe take the click.
        /// </summary>
        private static void Click(string input)
        {
            PixInputManager inputManager = PixGame.InputManager;
            // An empty frame comes first so the press counts as new. The wardrobe then sees one
            // frame with the input down and one with it released.
            inputManager.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
            inputManager.Press(input);
            Wardrobe.WardrobeUI.HandleInput(inputManager);
            inputManager.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
            Wardrobe.WardrobeUI.HandleInput(inputManager);
        }

        /// <summary>
        /// Puts fresh copies of the named items in an empty wardrobe, selects them all and
        /// combines them. Returns the text of the popup that answers.
        /// </summary>
        private static string Combine(Dictionary<string, Func<WardrobeItem>> items, params string[] names)
        {
            // Closing earlier popups keeps the answer to this combination as the last child of the
            // UI root.
            InGame.Instance.CloseAllPopups();
            Wardrobe.WardrobeUI.ClearItems();
            foreach (string name in names)
            {
                // The assertion fails if the wardrobe refuses an item.
                Assert.True(Wardrobe.WardrobeUI.AddItem(items[name]()));
            }
            Wardrobe.WardrobeUI.ClearSelected();
            // Each pass selects the slot under the cursor with Continue and steps one slot right,
            // so n passes cover the n items added.
            for (int i = 0; i < names.Length; i++)
            {
                Click("Continue");
                Click("MenuRight");
            }
            // Item combines the selection. The answer is a VerticalStack whose first child is
            // either a NewCostumePopup, reported as "Costume", or a TextBlock whose text is
            // returned.
            Click("Item");
            UIElement popup = PixGame.Instance.UserInterface.Root.Children[PixGame.Instance.UserInterface.Root.Children.Count - 1];
            UIElement content = ((VerticalStack)popup).Children[0];
            return content is NewCostumePopup ? "Costume" : ((TextBlock)content).Text;
        }

        /// <summary>
        /// Updates the scene for a number of seconds at 30 frames a second.
        /// </summary>
        private static void Run(InGame game, float seconds)
        {
            // For example, 6.5 seconds gives 195 frames of 1/30 second each.
            for (int i = 0; i < seconds * 30; i++)
            {
                game.Scene.Update(1 / 30f);
            }
        }

        /// <summary>
        /// Returns the first object in the scene's list that is a T, or null. The cast goes through
        /// object because T is constrained only to a class.
        /// </summary>
        private static T Find<T>(InGame game) where T : class
        {
            foreach (Pix2DLocatableObject obj in game.Scene.Objects)
            {
                if (obj is T)
                {
                    return (T)(object)obj;
                }
            }
            return null;
        }

        [Fact]
        public void EveryCostumeAndCreatedItemIsMadeFromItemsTheWorldHolds()
        {
            StartGame();
            List<string> worldItems;
            Dictionary<string, Func<WardrobeItem>> items = WardrobeItems(out worldItems);
            List<string> made = new List<string>();
            foreach (WardrobeRecipe recipe in WardrobeRecipe.Recipes)
            {
                // Recipes with a ProduceMessage are left out; this loop checks only those that
                // make an item or a costume.
                if (recipe.ProduceMessage != null)
                {
                    continue;
                }
                string product = recipe.ProducedItem != null ? recipe.ProducedItem.Name : recipe.ProducedCostume;
                string answer = Combine(items, recipe.RequiredItems.ToArray());
                // An item recipe answers with "Created ", the name and "!". A costume recipe
                // answers with the costume popup.
                Assert.Equal(recipe.ProducedItem != null ? "Created " + product + "!" : "Costume", answer);
                Assert.True(PixSaveState.HasKey((recipe.ProducedItem != null ? "Created" : "MadeCostume") + product));
                // When UsedItems is set, it names what is used up; otherwise every required item
                // must be marked Removed.
                foreach (string used in recipe.UsedItems ?? recipe.RequiredItems)
                {
                    Assert.True(PixSaveState.HasKey("Removed" + used));
                }
                made.Add(product);
                // Start again from a fresh save, so used-up items can go back in.
                PixSaveState.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Save.xml");
                PixSaveState.Load();
            }
            // Each ingredient is found in the world or made by a recipe; every costume but the
            // plain outfits and every created item is made.
            foreach (WardrobeRecipe recipe in WardrobeRecipe.Recipes)
            {
                // This runs after every recipe has been tried, so an ingredient counts if any
                // recipe makes it, whatever the order of Recipes.
                foreach (string name in recipe.RequiredItems)
                {
                    Assert.True(worldItems.Contains(name) || made.Contains(name), name);
                }
            }
            foreach (Costume costume in Costume.Costumes)
            {
                Assert.True(costume.Name == "Girl" || costume.Name == "Brother" || made.Contains(costume.Name), costume.Name);
            }
            // This includes the created items, so one that no tested recipe produces fails here.
            foreach (string name in items.Keys)
            {
                Assert.True(worldItems.Contains(name) || made.Contains(name), name);
            }
        }

        [Fact]
        public void ExtraMissingAndHintCombinationsGetTheirMessages()
        {
            StartGame();
            Dictionary<string, Func<WardrobeItem>> items = WardrobeItems(out _);
            // The strings are the items' Name values. One item too many gets the singular message,
            // and two too many get the plural one.
            Assert.Equal("I'm on the right track, but there\nis something here I don't need.",
                Combine(items, "Black Hat", "Broom", "Black Coat", "Scissors"));
            Assert.Equal("I'm on the right track, but there\nare some things here I don't need.",
                Combine(items, "Eye Patch", "Red Sash", "Toy Saber", "Scissors", "Broom"));
            // A pair one component short gets "Almost!"; the cowboy pair gets the vaguer message.
            Assert.Equal("Almost! I'm just missing\none component!", Combine(items, "Black Hat", "Broom"));
            Assert.Equal("Maybe, but I'll need some\nmore stuff...",
                Combine(items, "Cowboy Hat", "Red Bandana"));
            // A hint uses nothing up.
            Assert.Equal("That cape is way too long.\nMy brother would trip on it.",
                Combine(items, "Mr. Peabody's Cape", "Full Body Unitard"));
            Assert.False(PixSaveState.HasKey("RemovedMr. Peabody's Cape"));
            // Items that fit no recipe get the plain refusal.
            Assert.Equal("That doesn't make sense!", Combine(items, "Broom", "Scissors"));
        }

        [Fact]
        public void TheDoorbellTakesEachCostumeOnceAndAtMostThreeVisitsAndTheNeighbourGivesACandy()
        {
            InGame game = StartGame();
            Room yard = game.GetRoom("FrontYardNeighbor1");
            game.SetRoom(yard);
            game.Player.Room = yard;
            // The player stands 80 pixel-scale units into the yard, with the brother in the same
            // room.
            game.Player.X = yard.StartX + PixGame.PixelScale * 80;
            Brother.Instance.Room = yard;
            CandyDoorbell doorbell = Find<CandyDoorbell>(game);
            Costume.GetCostume("Witch").PutOn();
            Costume.GetCostume("Ghost").PutOn();

            // Witch and Ghost are worn, and the neighbour names them in that order.
            Assert.True(doorbell.Interact(game.Player));
            // Timeline: 6.5 s after the ring, the neighbour is out on his first line and 3 s later
            // on his second. 8 s after that, he has given one candy, the visit is counted and he
            // has left the scene.
            Run(game, 6.5f);
            NeighborMan neighbor = Find<NeighborMan>(game);
            Assert.True(neighbor.Busy);
            Assert.Equal("Well, look at you!\nA Witch!", neighbor.TextBubble.Text);
            Run(game, 3);
            Assert.Equal("And a scary Ghost, too!", neighbor.TextBubble.Text);
            Run(game, 8);
            Assert.False(neighbor.Busy);
            Assert.Equal(1, game.Player.NumCandy);
            Assert.Equal(1, doorbell.NumVisits);
            Assert.Null(Find<NeighborMan>(game));

            Costume.GetCostume("Robot").PutOn();
            // The refusal names Ghost, a costume already shown at this door.
            Assert.False(doorbell.Interact(game.Player));
            Assert.Equal("We've already used the\nGhost costume here.", game.Player.TextBubble.Text);
            Costume.GetCostume("Caped Crusader").PutOn();
            Assert.True(doorbell.Interact(game.Player));
            Run(game, 20);
            Assert.Equal(2, game.Player.NumCandy);
            // Setting the count to three makes the door refuse even costumes not yet used here.
            doorbell.NumVisits = 3;
            Costume.GetCostume("Pirate").PutOn();
            Costume.GetCostume("Bandit").PutOn();
            Assert.False(doorbell.Interact(game.Player));
            Assert.Equal("I think we've gotten as much\ncandy as we can from here.", game.Player.TextBubble.Text);
        }

        [Fact]
        public void PeabodyCallsTheCostumesByHisOwnNames()
        {
            InGame game = StartGame();
            Costume.GetCostume("Robot").PutOn();
            Costume.GetCostume("Ghost").PutOn();
            Peabody peabody = new Peabody();
            // Peabody is placed 50 pixel-scale units into the player's room on the floor line.
            game.Player.Room.AddObject(peabody, PixGame.PixelScale * 50, game.Player.Room.FloorMid);
            // His lines give his own names for Robot and Ghost, 3.1 s apart, and the candy arrives
            // 3 s after the second line.
            peabody.GiveCandy();
            Assert.Equal("Vat an interesting costume.\nA Mainframe Computer?", peabody.TextBubble.Text);
            Run(game, 3.1f);
            Assert.Equal("And vat are you?\nA Pile of Laundry! Ha! Ha!", peabody.TextBubble.Text);
            Run(game, 3);
            Assert.Equal(1, game.Player.NumCandy);
        }

        [Fact]
        public void OnlyACarWithARiderScaresTheTreehouseKidAway()
        {
            InGame game = StartGame();
            Room treehouse = game.GetRoom("Treehouse");
            game.SetRoom(treehouse);
            TreeHouseKid kid = TreeHouseKid.Instance;
            Assert.Contains(kid, game.ScarableEntities);

            RCCarAsItem carItem = new RCCarAsItem();
            // AddObject takes an x measured from the room's StartX, so this puts the car item
            // under the kid.
            treehouse.AddObject(carItem, kid.X - treehouse.StartX, treehouse.FloorMid);
            carItem.Interact(game.Player);
            // A car with no rider sets no ScaredTreehouseKid key.
            Run(game, 1);
            Assert.False(PixSaveState.HasKey("ScaredTreehouseKid"));

            RCCar car = Find<RCCar>(game);
            // The riderless car is taken out of the scene, and the item is given a Spider before
            // it is placed again.
            game.Scene.RemoveObject(car);
            carItem.ItemInteract(new Spider());
            treehouse.AddObject(carItem, kid.X - treehouse.StartX, treehouse.FloorMid);
            carItem.Interact(game.Player);
            Run(game, 1);
            Assert.True(PixSaveState.HasKey("ScaredTreehouseKid"));
            Run(game, 10);
            // Ten seconds later the kid has left the scene.
            Assert.Null(Find<TreeHouseKid>(game));
        }

        [Fact]
        public void AScaredKidDropsTheOnlyWaterPistol()
        {
            InGame game = StartGame();
            Room street = game.GetRoom("FrontStreetLeft");
            game.SetRoom(street);
            RCCar car = new RCCar() { Room = street, X = street.StartX + PixGame.PixelScale * 40 };
            // The kid starts in the room to the left, two units right of the car and walking left.
            Kid first = new Kid("Ghost") { Room = game.GetRoom("FrontStreetFarLeft"), X = car.X + PixGame.PixelScale * 2, DX = -PixGame.PixelScale * 15 };
            first.Scare(car);
            // Scaring turns the kid around, and the pistol lands in the street room, not in the
            // kid's room.
            Assert.True(first.DX > 0);
            WaterPistol pistol = Find<WaterPistol>(game);
            Assert.Equal(street, pistol.Room);
            Assert.True(Kid.PistolInWorld);
            Assert.True(game.Player.DoCommentOnPistol);

            // The Created key keeps a later session's kids from dropping a second one.
            Kid.PistolInWorld = false;
            game.Scene.RemoveObject(pistol);
            new Kid("Skeleton") { Room = street, X = car.X }.Scare(car);
            Assert.Null(Find<WaterPistol>(game));
        }

        [Fact]
        public void ACrowTakesADroppedItemAndLetsItFallOnThePlayer()
        {
            InGame game = StartGame();
            Neighbor2FrontYard yard = (Neighbor2FrontYard)game.GetRoom("FrontYardNeighbor2");
            yard.AddCrows();
            game.SetRoom(yard);
            Player player = game.Player;
            player.Room = yard;
            player.X = yard.StartX + PixGame.PixelScale * 90;
            player.Y = yard.FloorMid - player.Height;
            Vector2 perch = yard.Crow2.MidPoint;
            Broom broom = new Broom();
            player.Item = broom;

            player.DropItem();
            Assert.False(player.CanMove);
            // DropItem holds the player in place, and after a second the crow has left its perch.
            Run(game, 1);
            Assert.NotEqual(perch, yard.Crow2.MidPoint);
            // Waits up to 600 single frames, 20 seconds, for the player to be free to move again.
            for (int i = 0; i < 600 && !player.CanMove; i++)
            {
                Run(game, 1 / 30f);
            }
            Assert.Equal("I guess he didn't want that...\n", player.TextBubble.Text);
            Run(game, 10);
            // Precision 1 compares to one decimal place. The broom ends under the player's middle,
            // resting on the floor, and the crow is back on its perch.
            Assert.Equal(player.MidX, broom.MidX, 1);
            Assert.Equal(yard.FloorMid, broom.Y + broom.Height, 1);
            Assert.Equal(perch, yard.Crow2.MidPoint);
        }
    }
}
