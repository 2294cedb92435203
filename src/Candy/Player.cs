/*
 * The game's player. Both candy counts are read from and written to save state rather than fields,
 * so they persist. Dropping an item, or putting down the RC car, in a crow-guarded yard starts a
 * crow sequence that carries the item back. StartCandyPose and EndCandyPose are a pair that
 * freezes and releases both the player and Brother. While ControllingCar is set, Update shows the
 * Stop Driving and Pick Up Car prompts: Interact puts the car back in the room as an item, and
 * Item picks it up.
 */
using PixelEngine;
using AdventureLib;
using Microsoft.Xna.Framework;
using System.Text;

namespace Candy
{
    public class Player : AdventurePlayer
    {
        public bool ControllingCar { get; set; }
        public bool DoCommentOnPistol { get; set; }

        public int NumCandy
        {
            get
            {
                int numCandy = 0;
                // The value is read from save state on every access; a missing key yields 0.
                PixSaveState.TryGetInt("NumCandy", ref numCandy);
                return numCandy;
            }
            set
            {
                // Any positive amount sets CommentOnCandy and 0 clears it; the Save also persists
                // any pending bowl count.
                CommentOnCandy = value > 0;
                PixSaveState.SetInt("NumCandy", value);
                PixSaveState.Save();
            }
        }

        public int NumCandyInBowl
        {
            get
            {
                int numCandyInBowl = 0;
                PixSaveState.TryGetInt("NumCandyInBowl", ref numCandyInBowl);
                return numCandyInBowl;
            }
            set
            {
                // Does not save; the value persists only through a later PixSaveState.Save, such
                // as the one in the NumCandy setter.
                PixSaveState.SetInt("NumCandyInBowl", value);
            }
        }

        public Costume Costume { get; set; }

        public bool CommentOnCandy { get; set; }

        public override PixAnimation Animation
        {
            set
            {
                base.Animation = value;
            }
        }

        public override Rectangle BoundingBox
        {
            get
            {
                // A box 8 scaled pixels wide, centered on MidX.
                return new Rectangle((int)(MidX - PixGame.PixelScale * 4), (int)Y,
                    PixGame.PixelScale * 8, (int)height);
            }
        }

        /// <summary>
        /// Reused builders let the action prompt be refreshed each frame without building new
        /// strings; interact is the fixed label.
        /// </summary>
        private StringBuilder interact = new StringBuilder("Stop Driving");
        private StringBuilder item = new StringBuilder();

        public Player()
            : base()
        {
            RunSpeed = 500 * PixGame.PixelScale;
            Depth = .3f;
        }

        /// <summary>
        /// Makes more sense that the Crows would for for popcorn
        /// before taking any other item.
        /// </summary>
        public override void DropItem()
        {
            // The held item is captured first so the crow check gets the dropped item.
            var prevItem = Item;
            base.DropItem();
            CrowGetItem(prevItem);
        }

        private void CrowGetItem(InventoryItem item)
        {
            //if it's a Neighbor2 yard with Crows, drop it:
            if (Room is Neighbor2FrontYard && (Room as Neighbor2FrontYard).HasCrows && !(item is PopcornBall))
            {
                // The player stays frozen until the crow releases the item 30 scaled pixels above
                // the player's head.
                Freeze();
                var crow = (Room as Neighbor2FrontYard).Crow2;
                crow.PlaySound("Crow");
                crow.FlyToTarget(item, () =>
                {
                    crow.GrabObject(item);
                    crow.FlyTo(new Vector2(InGame.Instance.Player.MidX, InGame.Instance.Player.Y - PixGame.PixelScale * 30), () =>
                    {
                        crow.ReleaseObject();
                        crow.FlyBack(() => crow.Animation.PlaySequence("MovingOnScareCrow"));
                        Unfreeze();
                        SayText("I guess he didn't want that...\n");
                    });
                });
            }
        }

        private void CheckPistolComment()
        {
            if (DoCommentOnPistol)
            {
                SayText("That kid dropped his\nwater pisol when I scared him!");
                // Cleared so the pistol comment is said only once.
                DoCommentOnPistol = false;
            }
        }

        public void StartCandyPose(float centerPos)
        {
            // The player stops 10 scaled pixels left of centerPos facing right and Brother 10
            // right facing left; Brother's behavior stays paused until EndCandyPose.
            Freeze();
            GoToX(centerPos - PixGame.PixelScale * 10, () =>
                {
                    InGame.Instance.Player.Animation.PlaySequence("WalkRight");
                });

            Brother.Instance.Freeze();
            Brother.Instance.PauseBehavior = true;
            Brother.Instance.GoToX(centerPos + PixGame.PixelScale * 10, () =>
                {
                    Brother.Instance.Animation.PlaySequence("WalkLeft");
                });
        }

        public void EndCandyPose()
        {
            Unfreeze();
            Brother.Instance.Unfreeze();
            Brother.Instance.PauseBehavior = false;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if (ControllingCar)
            {
                if (PixGame.InputManager.WasPressed("Interact"))
                {
                    // The camera focus is taken to be the car while ControllingCar is set.
                    var car = AdventureGameState.Instance.CameraFocusEntity as RCCar;
                    // The car entity is removed and its item form is placed at the car's position
                    // in the player's room; the crow check then applies as it would for a drop.
                    Scene.RemoveObject(car);
                    car.CarAsItem.X = car.X;
                    car.CarAsItem.Y = car.Y;
                    Room.AddObject(car.CarAsItem, true);
                    CheckPistolComment();
                    Unfreeze();
                    CrowGetItem(car.CarAsItem);
                }
                else
                {
                    // The item label is rebuilt every frame and stays empty unless the player
                    // touches a car.
                    var colObj = Scene.CheckCollision(this, "RCCar") as RCCar;
                    item.Clear();
                    if (colObj != null)
                    {
                        item.Append("Pick Up Car");
                        AdventureGameState.Instance.SetActionContext(interact, item);
                        if (PixGame.InputManager.WasPressed("Item"))
                        {
                            AdventureGameState.Instance.Player.Item = colObj.CarAsItem;
                            Scene.RemoveObject(colObj);
                            Unfreeze();
                            return;
                        }
                    }
                    else
                    {
                        AdventureGameState.Instance.SetActionContext(interact, item);
                    }
                }
            }
        }
    }
}
