using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The remote-controlled car out on the floor, driven with the player's walk inputs while she
    /// holds the remote. With a rider on it, it scares whatever scarable entity it reaches.
    /// </summary>
    public class RCCar : MovingActor
    {
        private int lastDirection;

        /// <summary>
        /// The item the car turns back into when it is put down or picked up.
        /// </summary>
        public RCCarAsItem CarAsItem { get; set; }

        public RCCar()
        {
            Name = "Remote Controlled Car";
            Animation = new PixAnimation(PixGame.Instance.GetImage("RCCar"));
            Animation.AddSequence("WalkLeft", new int[] { 0 }, 0, true);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            RunSpeed = 800 * PixGame.PixelScale;
            Depth = .28f;
        }

        /// <summary>
        /// The player stands holding the remote and the camera follows the car until it leaves the
        /// game. The car stays in the room it was put down in.
        /// </summary>
        public override void AddedToGame()
        {
            base.AddedToGame();
            Player player = InGame.Instance.Player;
            player.Freeze();
            player.ControllingCar = true;
            player.Animation.PlaySequence("ControlCar");
            InGame.Instance.CameraFocusEntity = this;
            ForceStartMoveX = Room.StartMoveX;
            ForceEndMoveX = Room.EndMoveX;
            lastDirection = 0;
        }

        public override void RemovedFromGame()
        {
            base.RemovedFromGame();
            InGame.Instance.Player.ControllingCar = false;
            InGame.Instance.Player.Animation.PlaySequence("Stand");
            InGame.Instance.CameraFocusEntity = InGame.Instance.Player;
        }

        public override void Update(float secondsElapsed)
        {
            if (InGame.Instance.Player.ControllingCar)
            {
                WalkByInput();
                // The motor whirs each time the car sets off.
                if (WalkDirection != 0 && lastDirection == 0)
                {
                    PlaySound("RemoteCar");
                }
                lastDirection = WalkDirection;
            }
            base.Update(secondsElapsed);

            // The plain car scares nobody; a spider or bat rider renames it.
            if (Name != "Remote Controlled Car")
            {
                foreach (IScarableEntity scarable in InGame.Instance.ScarableEntities.ToArray())
                {
                    RoomObject roomObject = (RoomObject)scarable;
                    if (roomObject.Room.Zone == Room.Zone && BoundingBox.Intersects(roomObject.BoundingBox))
                    {
                        scarable.Scare(this);
                    }
                }
            }
        }
    }
}
