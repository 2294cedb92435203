/*
 * Runs the living room: lighting that follows the TV, Mom's candy-giving routine, and
 * trick-or-treaters that spawn in the front yard. Mom normally exists as a seated MomInLayZBoy;
 * MomGiveCandy swaps her for a walking Mom and an empty chair, walks her through a chain of
 * callbacks, then swaps back. Kids are tracked in kids, which must be empty before Update spawns a
 * new pair, so each kid has to be removed through RemoveKid or RemoveTrickOrTreatKid.
 */
using System;
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;
using System.Collections.Generic;

namespace Candy
{
  public class LivingRoom : InsideRoom
  {
    /// <summary>
    /// The seated Mom, the empty chair and the walking Mom are each built once in the constructor
    /// and swapped in and out of the room during MomGiveCandy.
    /// </summary>
    private MomInLayZBoy momInLazZBoy;
    private SimpleObject layZboy;
    private Mom mom;

    public override float LightLevel
    {
      get { return currentLightLevel; }
    }

    /// <summary>
    /// The current level moves toward the desired level in Update; both start at full brightness.
    /// </summary>
    private float currentLightLevel = 1f;
    private float desiredLightLevel = 1f;

    /// <summary>
    /// True from the start of MomGiveCandy until Mom is back in her chair.
    /// </summary>
    public bool MomInMotion { get; set; }

    private HouseCandy houseCandy;

    List<TrickOrTreatKid> kids = new List<TrickOrTreatKid>();

    public LivingRoom()
      : base("HouseFront", 0, 0, "LivingRoom")
    {
      var window = new InsideWindow();
      window.X = StartX + (PixGame.PixelScale * 15);
      window.Y = StartY + (PixGame.PixelScale * 22);
      AddObject(window);

      AddObject(new TV(), PixGame.PixelScale * 40, FloorMid);

      AddObject(houseCandy = new HouseCandy(), PixGame.PixelScale * 31, FloorMid);

      momInLazZBoy = new MomInLayZBoy();
      AddObject(momInLazZBoy, PixGame.PixelScale * 75, FloorMid);
      mom = new Mom();


      layZboy = new SimpleObject("LayZBoy");

      var painting = new PaintingFamily();
      painting.X = StartX + PixGame.PixelScale * 50;
      painting.Y = FloorBack - (PixGame.PixelScale * 30);
      AddObject(painting);

      var hook = new HangingBand();
      hook.Name = "Hook";
      hook.EquilibriumLength = PixGame.PixelScale * 10;
      hook.X = StartX + (PixGame.PixelScale * 10);
      hook.Y = FloorBack - (PixGame.PixelScale * 20);
      AddObject(hook);

      // The bat hangs on the hook only while BatOnCar is unset.
      if (!PixSaveState.HasKey("BatOnCar"))
        hook.AddItem(new Bat(), true);
    }

    /// <summary>
    /// This only drops the kid from the list; RemoveTrickOrTreatKid also takes it out of the scene.
    /// </summary>
    public void RemoveKid(TrickOrTreatKid kid)
    {
      kids.Remove(kid);
    }

    public void MomGiveCandy()
    {
      MomInMotion = true;
      // After a 2-second empty line, the seated Mom is replaced at 75 scaled pixels by a walking
      // Mom, who is added to the scene with this room, and by the empty chair.
      momInLazZBoy.SayText("", 2f, new Action(delegate()
      {
        momInLazZBoy.DropMask();
        RemoveObject(momInLazZBoy);

        mom.X = StartX + PixGame.PixelScale * 75;
        mom.Y = FloorMid - mom.Height;
        mom.Room = this;
        scene.AddObject(mom);
        AddObject(layZboy, PixGame.PixelScale * 75, FloorMid);

        mom.Animation.PlaySequence("WalkLeft");
        mom.DX = 0;

        (mom.GetBehavior("FindObject") as FindObjectBehavior).StartFindObject(houseCandy, delegate()
        {
          houseCandy.Animation.PlaySequence("Empty");
          houseCandy.PlaySound("DefaultItem");

          (mom.GetBehavior("FindObject") as FindObjectBehavior).StartFindObject(LeftDoor, delegate()
          {
            // The left door is opened only when it is closed.
            if (!LeftDoor.Open)
            {
              LeftDoor.Interact(mom);
            }

            mom.ClearBehaviors();
            // With TreatusInterruptus set, she skips the give animation and asks why they are
            // running; either line stays up for 4 seconds before the kids leave.
            if (!Mom.TreatusInterruptus)
            {
              mom.Animation.PlaySequence("GiveCandy");
            }

            mom.SayText(Mom.TreatusInterruptus ? "Why are you running away?" : "What nice costumes\nyou have!", 4f, delegate()
            {
              // Each tracked kid gets a leftward DX of 15 scaled pixels and a randomized walk
              // frame.
              foreach (var kid in kids)
              {
                kid.DX = -PixGame.PixelScale * 15;
                kid.Animation.PlaySequence("WalkLeft");
                kid.Animation.RandomizeFrame();
              }

              (mom.GetBehavior("FindObject") as FindObjectBehavior).StartFindObject(houseCandy, delegate()
              {
                houseCandy.Animation.PlaySequence("Full");
                houseCandy.PlaySound("DefaultItem");

                (mom.GetBehavior("FindObject") as FindObjectBehavior).StartFindObject(layZboy, delegate()
                {
                  // This reverses the swap: the walking Mom and the empty chair are removed, the
                  // seated Mom is re-added at the same spot, and then MomInMotion is cleared.
                  scene.RemoveObject(mom);
                  RemoveObject(layZboy);
                  momInLazZBoy.PickupMask();
                  AddObject(momInLazZBoy, PixGame.PixelScale * 75, FloorMid);
                  MomInMotion = false;
                });
              });
            });
          });
        });
      }));
    }

    public void RemoveTrickOrTreatKid(TrickOrTreatKid kid)
    {
      scene.RemoveObject(kid);
      kids.Remove(kid);
    }

    public override void Update(float secondsElapsed)
    {
      base.Update(secondsElapsed);
      // TV light 0 gives 0.8 and TV light 1 gives 1.0; currentLightLevel blends toward that value
      // by a 0.1 factor on each update instead of jumping.
      desiredLightLevel = .8f + TV.Instance.LightLevel * .2f;
      currentLightLevel = PixUtil.Lerp(currentLightLevel, desiredLightLevel, 0.1f);

      // A new pair spawns only when no kids are tracked, PumpkinOnTable is set, NoTrespassing is
      // not, and the random check passes.
      if (kids.Count == 0 && PixSaveState.HasKey("PumpkinOnTable") && !PixSaveState.HasKey("NoTrespassing") && PixGame.Random.Next() < 0.001f)
      {
        //spawn more kids!
        Dictionary<string, bool> usedCostumes = new Dictionary<string, bool>();

        float depth = 0.2f;
        float xOffset = 0;
        for (int i = 0; i < 2; i++)
        {
          string costume = null;
          // This draws again until an unused costume comes up, so the two kids never share one; it
          // needs at least two costumes to be available.
          do
          {
            costume = Kid.GetCostume();
          } while (usedCostumes.ContainsKey(costume));
          usedCostumes[costume] = true;

          TrickOrTreatKid kid = new TrickOrTreatKid(costume);
          kid.Room = InGame.Instance.GetRoom("FrontYard");
          // The first kid starts 10 scaled pixels past the front yard's StartX and stops 15 before
          // its EndX; the second kid is shifted 10 scaled pixels left on both.
          kid.X = kid.Room.StartX + PixGame.PixelScale * 10 - xOffset;
          kid.Y = kid.Room.FloorMid - kid.Height;
          kid.StopX = kid.Room.EndX - (PixGame.PixelScale * 15) - xOffset;
          xOffset += PixGame.PixelScale * 10;
          kid.Gravity = 0;
          kid.DX = PixGame.PixelScale * 15;
          kid.Animation.PlaySequence("WalkRight");
          kid.Animation.RandomizeFrame();
          // kids is empty when the spawn starts, so the two depths are 0.2 and then 0.199.
          kid.Depth = depth - (kids.Count * .001f);
          scene.AddObject(kid);

          kids.Add(kid);
        }
      }
    }
  }
}
