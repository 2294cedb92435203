/*
 * A garage door with three frames: closed (0), a transition (1) and opened (2). Open reports the
 * frame currently shown, and Toggle starts the matching transition from either resting frame.
 */
using AdventureLib;
using Microsoft.Xna.Framework.Graphics;
using PixelEngine;

namespace Candy
{
	public class GarageDoor : RoomObject
	{
		public bool Open
		{
			get
			{
				// The sequence position is mapped to its image frame, so Open becomes true only
				// once frame 2 shows, not during the Open sequence's first frame.
				return Animation.CurrentSequence.Frames[Animation.CurrentFrame] == 2;
			}
		}

		public GarageDoor()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("GarageDoor"));
			Animation.AddSequence("Closed", new int[] { 0 });
			Animation.AddSequence("Close", new int[] { 1, 0 }, 0.6f);
			Animation.AddSequence("Opened", new int[] { 2 });
			Animation.AddSequence("Open", new int[] { 1, 2 }, 0.6f);
			Depth = 0.3f;
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			// Re-adding the door settles it on whichever resting sequence matches the frame it was
			// showing.
			Animation.PlaySequence(Open ? "Opened" : "Closed");
		}

		public void Toggle()
		{
			int currentFrame = Animation.CurrentSequence.Frames[Animation.CurrentFrame];
			// Toggling mid-transition, while frame 1 shows, does nothing, so the door must finish
			// moving before it can reverse.
			if(currentFrame == 0)
			{
				Animation.PlaySequence("Open");
				PixGame.Instance.PlaySound("GarageDoor");
			}
			else if(currentFrame == 2)
			{
				Animation.PlaySequence("Close");
				PixGame.Instance.PlaySound("GarageDoor");
			}
		}
	}
}
