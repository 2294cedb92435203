/*
 * Builds the right attic room with a left exit, fishing props and Dad's storage box holding the
 * Christmas lights, and has the player speak a one-time hint on entry. Dad is placed here only
 * while the GaveDadMagazine save key is absent; Kitchen adds him only once it exists, so he is in
 * exactly one of the two rooms.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace Candy
{
  public class AtticRight : AtticRoom
  {
    public AtticRight()
			: base("HouseFront", Room.RoomWidth, -77 * PixGame.PixelScale, "RoofRight")
    {
      AddLeftExit();
      EndMoveX = EndX - PixGame.PixelScale * 9;

      SimpleObject stool = new SimpleObject("Stool");
      AddObject(stool, PixGame.PixelScale * 27, FloorMid);

      TackleBox tackle = new TackleBox();
      // The tackle box is raised four scaled pixels above FloorMid and given its own depth, so it
      // layers against the pole (0.39) and Dad (0.35).
      tackle.Depth = 0.6f;
      AddObject(tackle, PixGame.PixelScale * 31, FloorMid - PixGame.PixelScale * 4);

      SimpleObject fishingPole = new SimpleObject("FishingPole");
      fishingPole.Depth = 0.39f;
      AddObject(fishingPole, PixGame.PixelScale * 27, FloorMid);

      StorageBoxDad dadBox = new StorageBoxDad();
      AddObject(dadBox, PixGame.PixelScale * 38, FloorMid);
      AddItemToContainer(new XMasLights(), dadBox);

      if (!PixSaveState.HasKey("GaveDadMagazine"))
      {
        var dad = new Dad();
        dad.Depth = 0.35f;
        AddObject(dad, PixGame.PixelScale * 37, FloorMid - 1);
      }
    }


    public override void Start()
    {
      base.Start();

      // SaidAtticText makes the hint play once per save; the key is written right after the line
      // is spoken.
      if (!PixSaveState.HasKey("SaidAtticText"))
      {
        InGame.Instance.Player.SayText("We keep holiday stuff\nin the green boxes.");
        PixSaveState.SetBool("SaidAtticText", true);
      }
    }
  }
}
