using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// A trick-or-treater in a group walking along the street. A ridden RC car scares it into
    /// running off, and the first one scared drops its water pistol.
    /// </summary>
    public class Kid : Speaker, IScarableEntity
    {
        private static readonly string[] costumes = { "Ghost", "Skeleton", "Pumpkin", "Princess", "Monster" };

        private bool scared;

        /// <summary>
        /// True once the water pistol is out in the world this session, so no kid drops another.
        /// </summary>
        public static bool PistolInWorld { get; set; }

        /// <summary>
        /// Returns one of the kids' costume names at random.
        /// </summary>
        public static string GetCostume()
        {
            return costumes[PixGame.Random.Next(costumes.Length)];
        }

        /// <summary>
        /// The walk of a kid in the given costume, from the image "Kid" + costume.
        /// </summary>
        internal static PixAnimation CreateAnimation(string costume)
        {
            PixAnimation animation = new PixAnimation("Kid" + costume);
            animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 4, true);
            animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            animation.AddSequence("Stand", new int[] { 0 }, 0, false);
            return animation;
        }

        public Kid(string costume)
        {
            Name = "Trick-or-Treater";
            Animation = CreateAnimation(costume);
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
            // The kid leaves 50 units past the far end of the street it walks toward, as far out
            // as the groups start.
            if ((DX > 0 && X > InGame.Instance.GetRoom("FrontStreetFarRight").EndX + PixGame.PixelScale * 50) ||
                (DX < 0 && X + Width < InGame.Instance.GetRoom("FrontStreetFarLeft").StartX - PixGame.PixelScale * 50))
            {
                Scene.RemoveObject(this);
                InGame.Instance.RemoveKid(this);
            }
        }

        /// <summary>
        /// Runs away from the scaring entity, once. The pistol falls into the scaring entity's room,
        /// as a kid's own Room is only nominal. Its Created key brings it back on later starts, so
        /// it is dropped only once.
        /// </summary>
        public void Scare(RoomObject scaringEntity)
        {
            if (scared)
            {
                return;
            }
            scared = true;
            SayText("Aaaah!");
            DX = (MidX < scaringEntity.MidX ? -1 : 1) * PixGame.PixelScale * 40;
            Animation.PlaySequence(DX < 0 ? "WalkLeft" : "WalkRight");

            WaterPistol pistol = new WaterPistol();
            if (!PistolInWorld && !PixSaveState.HasKey("Created" + pistol.Name))
            {
                pistol.Drop(MidX - pistol.Width / 2, MidY, scaringEntity.Room);
                PistolInWorld = true;
                PixSaveState.SetBool("Created" + pistol.Name, true);
                PixSaveState.Save();
                InGame.Instance.Player.DoCommentOnPistol = true;
            }
        }
    }
}
