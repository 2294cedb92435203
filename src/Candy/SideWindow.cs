/*
 * A side window that opens on first use and afterwards moves whoever uses it through to the other
 * side, updating which room they are in. The Open flag decides both the action text and what
 * Interact does.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class SideWindow : InteractableEntity
    {
        public bool Open { get; set; }
        public override string ActionString
        {
            get
            {
                if (!Open)
                    return "Open Window";
                return "Climb Through Window";
            }
        }

        public SideWindow()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("SideWindow"));
            Animation.AddSequence("Closed", new int[] { 0 }, 0f, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0f, false);
            Open = false;
        }

        public override bool Interact(RoomObject entity)
        {
            base.Interact(entity);
            if (Open)
            {
                // The side is chosen by comparing the user's X with the window's middle. A user on
                // the left lands at the right edge; otherwise they land just before the left edge.
                // For example, a 10-wide user with the window at X 100 goes to X 90.
                if (entity.X < MidX)
                {
                    entity.X = BoundingBox.Right;
                }
                else
                {
                    entity.X = X - entity.Width;
                }
                // The room is recomputed from the new position, so crossing can change the
                // entity's room.
                entity.Room = AdventureGameState.Instance.GetContainingRoom(entity);
                PixGame.Instance.PlaySound("Ladder", Volume);
            }
            else
            {
                PixGame.Instance.PlaySound("Click", Volume);
                // Opening only changes the frame and plays a sound. The user stays put until the
                // next use.
                Animation.PlaySequence("Open");
                Open = true;
            }
            return true;
        }
    }
}
