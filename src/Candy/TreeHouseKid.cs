using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The kid guarding his bag of candy in the treehouse. A ridden RC car scares him out for
    /// good, which is saved as ScaredTreehouseKid.
    /// </summary>
    public class TreeHouseKid : BehavingActor, IScarableEntity
    {
        private bool scared;

        public static TreeHouseKid Instance { get; private set; }

        public TreeHouseKid()
        {
            Instance = this;
            Name = "Kid";
            LookAtString = "He has a whole bag\nof candy to himself.";
            Animation = new PixAnimation("TreeHouseKid");
            Animation.AddSequence("Stand", new int[] { 0, 1 }, .5f, true);
            Animation.AddSequence("WalkLeft", new int[] { 2, 3 }, 0, true);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            Depth = .44f;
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

        /// <summary>
        /// Saves the scare at once, then runs out through the treehouse door.
        /// </summary>
        public void Scare(RoomObject scaringEntity)
        {
            if (scared)
            {
                return;
            }
            scared = true;
            PixSaveState.SetBool("ScaredTreehouseKid", true);
            PixSaveState.Save();
            Door door = Room.Doors[0];
            SayText("Aaaah! Get it away!\nI'm outta here!", 2, () =>
            {
                GoToX(door.MidX, () =>
                {
                    PlaySound("Ladder");
                    Room.RemoveObject(this);
                });
            });
        }
    }
}
