using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// A trick-or-treater that walks up the front yard to the living-room door, waits there for Mom
    /// to hand out candy, then walks back out of the yard. A ridden RC car scares it away early.
    /// </summary>
    public class TrickOrTreatKid : Speaker, IScarableEntity
    {
        private bool scared;

        /// <summary>
        /// The X where the kid stops at the door.
        /// </summary>
        public float StopX { get; set; }

        public TrickOrTreatKid(string costume)
        {
            Name = "Trick-or-Treater";
            Animation = Kid.CreateAnimation(costume);
            // A new pair at the door has not run from anyone yet.
            Mom.TreatusInterruptus = false;
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            InGame.Instance.ScarableEntities.Add(this);
        }

        public override void RemovedFromGame()
        {
            base.RemovedFromGame();
            InGame.Instance.ScarableEntities.Remove(this);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            LivingRoom livingRoom = (LivingRoom)InGame.Instance.GetRoom("LivingRoom");
            if (DX > 0 && X >= StopX)
            {
                X = StopX;
                DX = 0;
                Animation.PlaySequence("Stand");
                SayText("Trick or Treat!");
            }
            else if (DX == 0 && !livingRoom.MomInMotion)
            {
                // A kid still waiting calls Mom once she is back in her chair; her hand-out sends
                // every waiting kid off, so she is called once per visit.
                livingRoom.MomGiveCandy();
            }
            else if (DX < 0 && X + Width < Room.StartX)
            {
                livingRoom.RemoveTrickOrTreatKid(this);
            }
        }

        /// <summary>
        /// Runs back out of the yard, once, and makes Mom ask why.
        /// </summary>
        public void Scare(RoomObject scaringEntity)
        {
            if (scared)
            {
                return;
            }
            scared = true;
            Mom.TreatusInterruptus = true;
            SayText("Aaaah!");
            DX = -PixGame.PixelScale * 40;
            Animation.PlaySequence("WalkLeft");
        }
    }
}
