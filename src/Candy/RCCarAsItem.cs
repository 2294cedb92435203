/*
 * The RC car as a carryable item, dressed as a car, spider or bat according to saved flags.
 * Putting a spider or bat on it swaps its name and image, hands back any previous rider and saves
 * the choice. Using it while it lies loose swaps this item out of the room for its paired RCCar
 * object, which takes over the same image and name.
 */
using PixelEngine;

namespace Candy
{
    public class RCCarAsItem : WardrobeItem
    {
        /// <summary>
        /// The driveable car paired with this item, linked back through CarAsItem.
        /// </summary>
        private RCCar car;
        /// <summary>
        /// The control action shows only while the item lies loose, not inside a container.
        /// </summary>
        public override string ActionString => Container != null ? null : "Control Car";
        public RCCarAsItem() : base()
        {
            // The spider flag is checked first, so if both keys exist the spider look is used.
            if (PixSaveState.HasKey("SpiderOnCar"))
            {
                Name = "Remote Controlled Spider";
                ShortName = "RC Spider";
                Image = PixGame.Instance.GetImage("RCSpider");
            }
            else if (PixSaveState.HasKey("BatOnCar"))
            {
                Name = "Remote Controlled Bat";
                ShortName = "RC Bat";
                Image = PixGame.Instance.GetImage("RCBat");
            }
            else
            {
                Name = "Remote Controlled Car";
                ShortName = "RC Car";
                Image = PixGame.Instance.GetImage("RCCar");
            }
            car = new RCCar();
            car.CarAsItem = this;
            IsItemInteractable = true;
        }

        public override bool CanItemInteract(AdventureLib.InventoryItem item)
        {
            return item is Spider || item is Bat;
        }

        public override string GetItemInteractText(AdventureLib.InventoryItem item)
        {
            return "Put " + item.ShortName + " on Car";
        }

        public override bool ItemInteract(AdventureLib.InventoryItem item)
        {
            if (item is Spider)
            {
                // When the rider changes, a new Bat is dropped at the player so the previous rider
                // is returned.
                if (Name == "Remote Controlled Bat")
                    new Bat().Drop(InGame.Instance.Player, false);
                Image = PixGame.Instance.GetImage("RCSpider");
                Name = "Remote Controlled Spider";
                ShortName = "RC Spider";
                PixSaveState.SetBool("SpiderOnCar", true);
                // Only one rider flag is kept in the save at a time.
                PixSaveState.DeleteKey("BatOnCar");
                PixSaveState.Save();
            }
            else if (item is Bat)
            {
                if (Name == "Remote Controlled Spider")
                    new Spider().Drop(InGame.Instance.Player, false);
                Image = PixGame.Instance.GetImage("RCBat");
                Name = "Remote Controlled Bat";
                ShortName = "RC Bat";
                PixSaveState.SetBool("BatOnCar", true);
                PixSaveState.DeleteKey("SpiderOnCar");
                PixSaveState.Save();
            }

            // The rider item held by the player is used up by clearing the player's held item.
            AdventureLib.AdventureGameState.Instance.Player.Item = null;

            return true;
        }

        public override bool Interact(AdventureLib.RoomObject entity)
        {
            if (entity is AdventureLib.AdventurePlayer && Container == null)
            {
                // The costume hint plays once, only for the plain car, and is recorded in the save
                // state.
                if (Name == "Remote Controlled Car" && !PixSaveState.HasKey("RCCarHint"))
                {
                    InGame.Instance.Player.SayText("It's fun to drive around.\nMaybe we could give it a costume?");
                    PixSaveState.SetBool("RCCarHint", true);
                }

                // The player's hands are emptied before driving.
                if (AdventureLib.AdventureGameState.Instance.Player.Item != null)
                    AdventureLib.AdventureGameState.Instance.Player.DropItem();
                // The car takes this item's current image as both its sprite sheet and image. It
                // is placed on the floor at the item's X with no speed.
                car.Animation.SpriteSheetImage = car.Image = Image;
                car.Name = Name;
                car.X = X;
                car.Y = FloorLevel - car.Height;
                car.DX = 0f;
                car.DY = 0f;
                car.Room = Room;
                Scene.AddObject(car);
                // The item leaves the room while the car is driven. Pressed input is cleared so
                // the press that started driving is not handled again.
                Room.RemoveObject(this);
                PixGame.InputManager.ClearPressed();
                return true;
            }
            return false;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
        }
    }
}
