/*
 * Builds the derelict house's front yard: a recoloured fence with a broken section, debris, a big
 * box and a crowbar. While the save state has DogCatChase but not ReturnedPickles, it also adds
 * the dog and the stray cat. Start tests that same condition again, so the player remarks on the
 * dog when the room begins.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class DerelictFrontYard : OutsideRoom
    {
        StrayCat cat;

        public MrPickles Pickles { get; set; }

        public DerelictFrontYard() : base("Derelict", 0, 0, "DerelictFrontYard")
        {
            // Walking stops 55 scale units right of the room's start.
            EndMoveX = StartX + PixGame.PixelScale * 55;

            var fence = new TiledObject("FrontFence", 6, true);
            fence.Depth = 0.91f;
            fence.Color = new PixColor(87, 122, 122);
            AddObject(fence, 0, FloorBack);
            AddObject(new SimpleObject("FrontFenceBroken") { Color = new PixColor(87, 122, 122) }, PixGame.PixelScale * 44, FloorBack);

            AddObject(new DebrisPile(), PixGame.PixelScale * 50, FloorFront);

            BigBox bigBox = new BigBox();
            AddObject(bigBox, PixGame.PixelScale * 30, FloorMid);

            CrowBar crowBar = new CrowBar();
            AddObject(crowBar, PixGame.PixelScale * 28, FloorMid);

            if (PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles"))
            {
                AddDogAndCat();
            }
        }

        public void AddDogAndCat()
        {
            // The dog goes into the scene directly rather than through AddObject, so its Room is
            // set by hand. Its Y is FloorMid minus its height, which puts its bottom on that
            // floor.
            Pickles = new MrPickles();
            Pickles.IgnoreBounds = true;
            Pickles.Animation.PlaySequence("GetCat");
            Pickles.X = StartX + PixGame.PixelScale * 90;
            Pickles.Y = FloorMid - Pickles.Height;
            Pickles.Room = this;
            Pickles.PushBehavior(Pickles.GetBehavior("Idle"));
            InGame.Instance.Scene.AddObject(Pickles);

            cat = new StrayCat();
            cat.IgnoreBounds = true;
            AddObject(cat, PixGame.PixelScale * 104, EndY - PixGame.PixelScale * 26);
        }

        public override void Start()
        {
            base.Start();
            if (PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles"))
            {
                InGame.Instance.Player.SayText("There's Mr. Pickles!");
            }
        }
    }
}
