/*
 * Builds a costume's sprite animations: walk and stand sequences facing each way, plus a
 * car-driving pose only for costumes not meant for the brother.
 */
using PixelEngine;

namespace Candy;

public class CostumeAnimation : PixAnimation
{
    public CostumeAnimation(Costume costume) : base(costume.ImageName)
    {
        AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true, costume.IsForBrother ? null : InGame.Instance.Player.Step);
        AddSequenceMirrorX("WalkRight", "WalkLeft");
        AddSequence("Stand", new int[] { 0, 1 }, 0, false);
        // StandLeft copies WalkLeft with speed zero so it holds one frame, and it must be added
        // before StandRight mirrors it.
        PixAnimationSequence sequence = DuplicateSequence("WalkLeft");
        sequence.Name = "StandLeft";
        sequence.AnimationSpeed = 0;
        AddSequence(sequence);
        AddSequenceMirrorX("StandRight", "StandLeft");

        if (!costume.IsForBrother)
        {
            AddSequence("ControlCar", new int[] { 2, 2 }, 0, false);
        }
    }
}
