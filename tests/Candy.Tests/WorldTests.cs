/*
 * Tests for the adventure library's world model. They cover items placed, picked up and dropped
 * back onto their carrier's floor line; containers that take items by size, open state and the
 * AcceptsItems flag; a locked openable box that hides what it holds; and doors that move an actor
 * between two rooms. Every test builds a fresh AdventureGameState with World, adds rooms with
 * AddRoom, and advances the scene with Run in fixed steps.
 */
using AdventureLib;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    public class WorldTests
    {
        /// <summary>
        /// Counts calls to Hit, so a test can check how many times the item was struck, such as
        /// once on landing.
        /// </summary>
        private class CountingItem : InventoryItem
        {
            public int Hits;

            public CountingItem(float width, float height)
            {
                Width = width;
                Height = height;
            }

            public override void Hit()
            {
                Hits++;
            }
        }

        /// <summary>
        /// A fresh adventure state whose scene the rooms join.
        /// </summary>
        private static AdventureGameState World()
        {
            // The value is discarded; the read only makes GameFixture.Game get evaluated before
            // the state is created.
            _ = GameFixture.Game;
            return new AdventureGameState();
        }

        private static Room AddRoom(AdventureGameState world, string name, float gridX)
        {
            // Every room gets the same constructor arguments except its x start. gridX is
            // multiplied by Room.RoomWidth, so gridX 3 puts the room three room widths to the
            // right.
            Room room = new Room("Street", gridX * Room.RoomWidth, 0, "FrontStreetLeft");
            world.AddRoom(name, room);
            room.Start();
            return room;
        }

        private static void Run(AdventureGameState world, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                // Each frame advances the scene by 1/30 second, so 60 frames simulate two seconds
                // and 30 frames simulate one.
                world.Scene.Update(1 / 30f);
            }
        }

        [Fact]
        public void AnItemIsPickedUpAndDroppedOntoTheFloorLineOfItsCarrier()
        {
            AdventureGameState world = World();
            Room room = AddRoom(world, "Room", 0);
            CountingItem item = new CountingItem(4, 4);
            // The x is an offset from the room's StartX, and the y is the floor line the item's
            // bottom rests on, so Y ends up as FloorMid minus Height.
            room.AddObject(item, 10, room.FloorMid);
            Assert.Equal(room.StartX + 10, item.X);
            Assert.Equal(room.FloorMid, item.Y + item.Height);
            Assert.Contains(item, world.Scene.Objects);

            // The carrier stands on FloorBack, since its Y plus its Height of 20 equals FloorBack,
            // and its MidX is 50 + 6/2 = 53.
            RoomObject carrier = new RoomObject() { Room = room, X = 50, Y = room.FloorBack - 20, Width = 6, Height = 20, DX = 30 };
            Assert.Same(item, item.Pickup(carrier, false));
            Assert.DoesNotContain(item, world.Scene.Objects);

            // The dropped item starts centred on the carrier, so its X is MidX - 2. The later
            // check that X is strictly greater than that shows it moved right, and DX 0 shows it
            // then came to rest.
            Assert.True(item.Drop(carrier, true));
            Assert.Contains(item, world.Scene.Objects);
            Assert.Equal(carrier.MidX, item.MidX);
            Assert.Equal(room.FloorBack, item.FloorLevel);
            Run(world, 60);
            Assert.Equal(room.FloorBack, item.Y + item.Height, 3);
            Assert.True(item.X > carrier.MidX - 2);
            Assert.Equal(0, item.DX);
            // One landing is one hit; lying on the line after it is not another.
            Assert.Equal(1, item.Hits);
        }

        [Fact]
        public void AContainerRefusesWhatDoesNotFitAndTakesItemsOnlyWhileOpen()
        {
            AdventureGameState world = World();
            Room room = AddRoom(world, "Room", 0);
            // The item limit is 6 by 6. A held item sits 2 to the right of the shelf's X, and its
            // bottom sits at the shelf's Y + 8.
            ItemContainer shelf = new ItemContainer() { Open = true, Width = 20, Height = 10, ItemXOffset = 2, ItemYOffset = 8, MaxItemWidth = 6, MaxItemHeight = 6 };
            room.AddObject(shelf, 30, room.FloorBack);

            // A width or height of 7 is over the 6 limit, so an add that isn't forced is refused.
            Assert.False(shelf.AddItem(new CountingItem(7, 4), false));
            Assert.False(shelf.AddItem(new CountingItem(4, 7), false));
            // Each refusal here has one cause: first AcceptsItems is false, then Open is false,
            // while the item would fit.
            shelf.AcceptsItems = false;
            Assert.False(shelf.CanItemInteract(new CountingItem(4, 4)));
            Assert.False(shelf.AddItem(new CountingItem(4, 4), false));
            shelf.AcceptsItems = true;
            shelf.Open = false;
            Assert.False(shelf.AddItem(new CountingItem(4, 4), false));
            shelf.Open = true;

            CountingItem item = new CountingItem(4, 4);
            Assert.True(shelf.ItemInteract(item));
            Assert.Same(shelf, item.Container);
            Assert.Equal(shelf.X + 2, item.X);
            Assert.Equal(shelf.Y + 8, item.Y + item.Height);
            Assert.Contains(item, world.Scene.Objects);
            // Even a forced 1 by 1 item is refused while the shelf already holds an item.
            Assert.False(shelf.AddItem(new CountingItem(1, 1), true));
            // A contained item stays put rather than falling to its floor.
            Run(world, 30);
            Assert.Equal(shelf.Y + 8, item.Y + item.Height);

            // Picking the item up clears both links between item and shelf and takes the item out
            // of the scene.
            Assert.Same(item, item.Pickup(new RoomObject(), false));
            Assert.Null(item.Container);
            Assert.Null(shelf.Item);
            Assert.DoesNotContain(item, world.Scene.Objects);
            // Forced, a full-size item goes in even where it would not fit.
            Assert.True(shelf.AddItem(new CountingItem(10, 10), true));
        }

        [Fact]
        public void ALockedContainerStaysShutAndHidesItsItem()
        {
            AdventureGameState world = World();
            Room room = AddRoom(world, "Room", 0);
            OpenableContainer box = new OpenableContainer("Toolbox") { Locked = true };
            room.AddObject(box, 30, room.FloorMid);
            CountingItem item = new CountingItem(1, 1);
            // An item put into a closed box is invisible, and Pickup returns null for it.
            room.AddItemToContainer(item, box);
            Assert.Same(box, item.Container);
            Assert.False(item.Visible);
            Assert.Null(item.Pickup(new RoomObject(), false));

            RoomObject opener = new RoomObject();
            // While locked, Interact fails and the box stays shut. Once unlocked, each call
            // toggles Open, plays the "Open" sequence and shows or hides the item to match.
            Assert.False(box.Interact(opener));
            Assert.False(box.Open);
            box.Locked = false;
            Assert.True(box.Interact(opener));
            Assert.True(box.Open);
            Assert.Equal("Open", box.Animation.CurrentSequence.Name);
            Assert.True(item.Visible);
            Assert.True(box.Interact(opener));
            Assert.False(box.Open);
            Assert.False(item.Visible);
        }

        [Fact]
        public void ADoorCarriesAnEntityToItsOtherRoomUnlessOpenActionRefuses()
        {
            AdventureGameState world = World();
            Room outside = AddRoom(world, "Outside", 0);
            Room inside = AddRoom(world, "Inside", 3);
            // InstantTransport makes a single Interact carry the actor through this door.
            Door gate = new Door() { Width = 8, Height = 12, X = outside.StartX + 40, InstantTransport = true };
            outside.AddObject(gate, outside.FloorBack);
            // An actor arriving here is centred 2 right of this door's MidX, its bottom sits at
            // FloorFront - 1, and its StartMoveX is inside.StartX + 5.
            Door back = new Door() { Width = 4, Height = 14, X = inside.StartX, DoorEntityXOffset = 2, DoorEntityYOffset = -1, ForceStartMoveX = inside.StartX + 5 };
            inside.AddObject(back, inside.FloorFront);
            gate.OtherDoor = back;
            back.OtherDoor = gate;
            Assert.Same(gate, outside.Doors[0]);

            MovingActor actor = new MovingActor() { Room = outside, X = 30, Y = outside.FloorMid - 10, Width = 6, Height = 10 };
            bool allowed = false;
            // OpenAction is called with the entity. When it returns false, the actor keeps its
            // room and its X.
            gate.OpenAction = entity => allowed;
            Assert.False(gate.Interact(actor));
            Assert.Same(outside, actor.Room);
            Assert.Equal(30, actor.X);

            allowed = true;
            Assert.True(gate.Interact(actor));
            Assert.Same(inside, actor.Room);
            Assert.Equal(back.MidX + 2, actor.MidX);
            Assert.Equal(inside.FloorFront - 1, actor.Y + actor.Height);
            Assert.Equal(inside.StartX + 5, actor.StartMoveX);

            // A door without InstantTransport opens on the first use and is gone through on the next.
            Assert.True(back.Interact(actor));
            Assert.True(back.Open);
            Assert.Same(inside, actor.Room);
            Assert.True(back.Interact(actor));
            Assert.Same(outside, actor.Room);
            // The gate sets no offsets, so the actor arrives exactly centred on it.
            Assert.Equal(gate.MidX, actor.MidX);
            // The gate's ForceStartMoveX is never set, and after passing through it the actor's
            // ForceStartMoveX reads float.MinValue.
            Assert.Equal(float.MinValue, actor.ForceStartMoveX);
        }
    }
}
