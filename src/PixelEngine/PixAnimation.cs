using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace PixelEngine
{
	/// <summary>
	/// An object that can load a sprite sheet for animation and render that animation over a specified period of time
	/// </summary>
	public class PixAnimation
	{
		private PixImage spriteSheetImage;
		private int spriteWidth, spriteHeight;
		/// <summary>
		/// Position measured in frames. The fractional part is the time spent toward the next
		/// frame. While looping, Update keeps it within [0, Frames.Length).
		/// </summary>
		private float currentFloatFrame;
		private int currentFrame;
		private PixAnimationSequence currentSequence;
		private PixAnimationSequence revertSequence;
		/// <summary>
		/// Width and Height are set in the constructor. X and Y stay 0 until UpdateSprite runs, so
		/// sheet cell 0 is shown until a sequence is played or a frame is set.
		/// </summary>
		private Rectangle spriteSubRectangle;

		/// <summary>
		/// Keyed by sequence name. Adding a second sequence with the same name replaces the first.
		/// </summary>
		private Dictionary<string, PixAnimationSequence> sequences = new Dictionary<string, PixAnimationSequence>();

		/// <summary>
		/// Gets or sets the width of a single sprite in this animation. This defines the size of the sub rectangle that is used when drawing an animation
		/// </summary>
		public int SpriteWidth
		{
			get => spriteWidth;
			set => spriteWidth = value;
		}
		/// <summary>
		/// Gets or sets the height of a single sprite in this animation. This defines the size of the sub rectangle that is used when drawing an animation.
		/// </summary>
		public int SpriteHeight
		{
			get => spriteHeight;
			set => spriteHeight = value;
		}

		/// <summary>
		/// Gets or sets the sprite sheet image that this animation uses.
		/// </summary>
		public PixImage SpriteSheetImage
		{
			get => spriteSheetImage;
			set => spriteSheetImage = value;
		}

		/// <summary>
		/// Gets the sub rectangle for the current frame of animation.
		/// </summary>
		public Rectangle SpriteSubRectangle => spriteSubRectangle;

		/// <summary>
		/// Gets the currently playing animation sequence.
		/// </summary>
		public PixAnimationSequence CurrentSequence
		{
			get { return currentSequence; }
		}

		/// <summary>
		/// Gets the current floating point position, which expresses the frame and animation time between frames.
		/// </summary>
		public float CurrentPosition
		{
			get { return currentFloatFrame; }
		}

		/// <summary>
		/// Gets the current animation frame of the currently running animation sequence
		/// </summary>
		public int CurrentFrame
		{
			get { return currentFrame; }
		}

		/// <summary>
		/// Gets whether the current animation frame is mirrored. This is a combination if the animation sequence has FlipHorizontally set, combined with whether the sprite sheel frame
		/// is defined in the animation with a mirrored version
		/// </summary>
		public bool CurrentFrameIsMirrored
		{
			get
			{
				// `<` binds tighter than `^`, so this is FlipHorizontally XOR (frame index is
				// negative). A negative frame in a flipped sequence therefore shows unflipped.
				return CurrentSequence.FlipHorizontally ^ currentSequence.Frames[currentFrame] < 0;
			}
		}

		/// Coordinates are relative to the current frame. So 0,0 is the top left pixel of the animation frame (with the applied offset)
		public List<PixAnimationCoordinateSet> CoordinateSets { get; private set; }
		/// <summary>
		/// Initialize an animation from a sprite sheet image
		/// </summary>
		/// <param name="imageName">A sprite sheet image name to load from</param>
		public PixAnimation(string imageName)
		: this(PixGame.Instance.GetImage(imageName))
		{
			List<PixAnimationSequence> animations = PixGame.Instance.GetAnimations(imageName);
			if (animations != null)
			{
				foreach (PixAnimationSequence seq in animations)
				{
					// Sequences are added in list order. The first one becomes the current
					// sequence because none is set yet.
					AddSequence(seq.ShallowCopy());
				}
			}
			// May be null, and it is only assigned by this constructor. GetCoordinates checks for
			// null before searching.
			CoordinateSets = PixGame.Instance.GetAnimationCoordinates(imageName);
		}

		/// <summary>
		/// Initialize an animation using a spritesheet that has no metadata.
		/// This creates a copy of the image metadata and uses it for the spritesheet
		/// </summary>
		/// <param name="spriteSheet">The spritesheet to use</param>
		public PixAnimation(PixImage spriteSheet)
		: this(spriteSheet, spriteSheet.SpriteWidth, spriteSheet.SpriteHeight)
		{

		}

		/// <summary>
		/// Initialize an animation using a specified sprite sheet
		/// </summary>
		/// <param name="spriteSheet">The sprite sheet this animation will use</param>
		/// <param name="spriteWidth">The size of each sprite</param>
		/// <param name="spriteHeight">The size of each sprite</param>
		public PixAnimation(PixImage spriteSheet, int spriteWidth, int spriteHeight)
		{
			spriteSheetImage = spriteSheet;
			// A width of zero means this animation represents a single image
			if (spriteWidth == 0)
			{
				this.spriteWidth = spriteSheet.Width;
				// In the single-image case the spriteHeight argument is ignored too, so the whole
				// image is one frame.
				this.spriteHeight = spriteSheet.Height;
			}
			else
			{
				this.spriteWidth = spriteWidth;
				this.spriteHeight = spriteHeight;
			}

			// Only the size is fixed here. The position within the sheet comes from UpdateSprite.
			spriteSubRectangle.Width = this.spriteWidth;
			spriteSubRectangle.Height = this.spriteHeight;
		}

		/// <summary>
		/// Calculate the source rectangle for a given frame.
		/// </summary>
		/// <param name="image">The sprite sheet that is being used</param>
		/// <param name="spriteWidth">The width of a single sprite</param>
		/// <param name="spriteHeight">The height of a single sprite</param>
		/// <param name="frame">The frame to calculate a source rectangle for</param>
		/// <returns></returns>
		public static Rectangle GetFrameRectangle(PixImage image, int spriteWidth, int spriteHeight, int frame)
		{
			// Frames are numbered row by row across the sheet. For example, with a 64 wide image
			// and 16x16 sprites, frame 5 gives totalX 80, which is X 16, Y 16.
			int totalX = frame * spriteWidth;
			return new Rectangle(totalX % image.Width, (totalX / image.Width) * spriteHeight, spriteWidth, spriteHeight);
		}

		/// <summary>
		/// Calculate the source rectangle for a given frame.
		/// </summary>
		/// <param name="imageWidth">The width of the image</param>
		/// <param name="spriteWidth">The width of a single sprite</param>
		/// <param name="spriteHeight">The height of a single sprite</param>
		/// <param name="frame">The frame to calculate a source rectangle for</param>
		/// <returns></returns>
		public static Rectangle GetFrameRectangle(int imageWidth, int spriteWidth, int spriteHeight, int frame)
		{
			int totalX = frame * spriteWidth;
			return new Rectangle(totalX % imageWidth, (totalX / imageWidth) * spriteHeight, spriteWidth, spriteHeight);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return CurrentSequence.Name + "[" + CurrentFrame.ToString() + "]";
		}

		/// <summary>
		/// Add an animation sequence to this animation.
		/// </summary>
		/// <param name="sequence">The PixAnimationSequence to add. This must point to a valid image in the animation's spritesheet</param>
		public void AddSequence(PixAnimationSequence sequence)
		{
			// Replacing a name does not change currentSequence. If the replaced object was
			// playing, it keeps playing.
			sequences[sequence.Name] = sequence;
			if (currentSequence == null)
			{
				currentSequence = sequence;
			}
		}

		/// <summary>
		/// Make a copy of an existing animation sequence.
		/// This can be used to create mirrored-versions, or slower- faster- versions of an existing 
		/// animation sequence.
		/// 
		/// You can then use GetSequence to make additional changes to the result.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public PixAnimationSequence DuplicateSequence(string name)
		{
			// A missing name makes GetSequence return null, and DuplicateSequence then
			// dereferences it and throws. The source sequence must exist.
			return DuplicateSequence(GetSequence(name));
		}

		/// <summary>
		/// Copy an animation sequence
		/// </summary>
		public PixAnimationSequence DuplicateSequence(PixAnimationSequence sequence)
		{
			return sequence.ShallowCopy();
		}

		/// <summary>
		/// Add a copy of an animation sequence that is horizontally flipped.
		/// </summary>
		/// <param name="name">The name of hte new sequence</param>
		/// <param name="srcName">The source sequence which will be copied</param>
		public void AddSequenceMirrorX(string name, string srcName)
		{
			PixAnimationSequence aseq = DuplicateSequence(srcName);
			aseq.Name = name;
			// This flag is XORed with negative frame indices when deciding whether a frame is
			// mirrored.
			aseq.FlipHorizontally = true;
			AddSequence(aseq);
		}

		/// <summary>
		/// Add a copy of an animation sequence that is vertically flipped.
		/// </summary>
		/// <param name="name">The name of hte new sequence</param>
		/// <param name="srcName">The source sequence which will be copied</param>
		public void AddSequenceMirrorY(string name, string srcName)
		{
			PixAnimationSequence aseq = DuplicateSequence(srcName);
			aseq.Name = name;
			aseq.FlipVertically = true;
			AddSequence(aseq);
		}

		/// <summary>
		/// Add a copy of an animation sequence that is horizontally and vertically flipped.
		/// </summary>
		/// <param name="name">The name of hte new sequence</param>
		/// <param name="srcName">The source sequence which will be copied</param>
		public void AddSequenceMirrorXY(string name, string srcName)
		{
			PixAnimationSequence aseq = DuplicateSequence(srcName);
			aseq.Name = name;
			aseq.FlipHorizontally = true;
			aseq.FlipVertically = true;
			AddSequence(aseq);
		}


		/// <summary>
		/// Add a still animation sequence (speed 0, no loop) to this animation.
		/// </summary>
		public void AddSequence(string name, int[] frames)
		{
			AddSequence(name, frames, 0, false, null);
		}

		/// <summary>
		/// Add an animation sequence that plays once and stays on its last frame.
		/// </summary>
		public void AddSequence(string name, int[] frames, float animationSpeed)
		{
			AddSequence(name, frames, animationSpeed, false, null);
		}

		/// <summary>
		/// Add an animation sequence to this animation.
		/// </summary>
		/// <param name="name">The name of this sequence</param>
		/// <param name="frames">A list of frames. Positive indexes for normal frames, negative indexes for mirrored frames</param>
		/// <param name="animationSpeed">The speed at which the animation plays</param>
		/// <param name="loop">Whether the animation loops</param>
		public void AddSequence(string name, int[] frames, float animationSpeed, bool loop)
		{
			AddSequence(name, frames, animationSpeed, loop, null);
		}

		/// <summary>
		/// Add an animation sequence to this animation.
		/// </summary>
		/// <param name="name">The name of this sequence</param>
		/// <param name="frames">A list of frames. Positive indexes for normal frames, negative indexes for mirrored frames</param>
		/// <param name="animationSpeed">The speed at which the animation plays</param>
		/// <param name="loop">Whether the animation loops</param>
		/// <param name="frameSwitchAction">An action to run when a new frame is displayed</param>
		public void AddSequence(string name, int[] frames, float animationSpeed, bool loop, Action frameSwitchAction)
		{
			PixAnimationSequence sequence = new PixAnimationSequence(name, frames, animationSpeed, loop, frameSwitchAction);
			AddSequence(sequence);
		}

		/// <summary>
		/// Returns true if this animation contains a sequence with the specified name
		/// </summary>
		public bool HasSequence(string name)
		{
			return sequences.ContainsKey(name);
		}

		/// <summary>
		/// Gets an animation sequence that has been added to this animation.
		/// </summary>
		/// <param name="name">The name of the sequence to return</param>
		/// <returns>A PixAnimationSequence with the specified name, or null if that sequence does not exist.</returns>
		public PixAnimationSequence GetSequence(string name)
		{
			// Returns null for a missing name. By contrast, PlaySequence(string, ...) uses the
			// indexer and throws KeyNotFoundException.
			if (!sequences.ContainsKey(name))
			{
				return null;
			}
			return sequences[name];
		}

		/// <summary>
		/// Gets the source rectangle for a specified animation sequence and frame
		/// </summary>
		/// <param name="sequenceName"></param>
		/// <param name="frame"></param>
		/// <returns></returns>
		public Rectangle GetFrameRectangle(string sequenceName, int frame)
		{
			int totalX = Math.Abs(GetSequence(sequenceName).Frames[frame] * spriteWidth);
			return new Rectangle(totalX % spriteSheetImage.Width, (totalX / spriteSheetImage.Width) * spriteHeight, spriteWidth, spriteHeight);
		}

		/// <summary>
		/// Play an animation sequence. The animation will play from the beginning.
		/// </summary>
		/// <param name="name"></param>
		public void PlaySequence(string name)
		{
			PlaySequence(name, 0, false);
		}


		/// <summary>
		/// Play an animation sequence.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="startPosition"></param>
		public void PlaySequence(string name, float startPosition)
		{
			PlaySequence(name, startPosition, false);
		}

		/// <summary>
		/// Play an animation sequence.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="startPosition"></param>
		/// <param name="revert"></param>
		public void PlaySequence(string name, float startPosition, bool revert)
		{
			// The indexer throws KeyNotFoundException when no sequence has this name.
			PlaySequence(sequences[name],startPosition,revert);
		}


		/// <summary>
		/// Plays an animation sequence
		/// </summary>
		/// <param name="name"></param>
		/// <param name="startPosition"></param>
		/// <param name="revert"></param>
		public void PlaySequence(PixAnimationSequence sequence, float startPosition, bool revert)
		{
			// Asking to revert to the sequence that is already playing is treated as a plain play
			// with no revert.
			if (revert && sequence==currentSequence)
			{
				revert = false;
			}

			if (revert)
			{
				// Play the sequence but revert back to the old sequence once it is done
				revertSequence = currentSequence;
			}
			else
			{
				// Clear any revert
				revertSequence = null;
			}

			currentSequence = sequence;
			// C# `%` keeps the sign of the left operand, so startPosition must not be negative. On
			// a 4-frame sequence, 5.5 becomes 1.5.
			currentFloatFrame = startPosition % currentSequence.Frames.Length;
			currentFrame = (int)Math.Floor(currentFloatFrame);
			// The action runs before UpdateSprite. Inside it, CurrentFrame is already the new
			// frame but SpriteSubRectangle still shows the previous one.
			if (sequence.FrameSwitchAction!=null)
			{
				sequence.FrameSwitchAction.Invoke();
			}

			UpdateSprite();
		}

		/// <summary>
		/// Clear any revert for the currently playing animation.
		/// 
		/// For example, an animation may be playing an attack sequence, that when it is finished
		/// returns back to the last played animation. Additionally, calling this function makes it
		/// continue looping as set in the animation.
		/// </summary>
		public void ClearRevertSequence()
		{
			revertSequence = null;
		}

		/// <summary>
		/// Forces the current animation sequence to show the specified frame.
		/// </summary>
		/// <param name="frame"></param>
		public void SetFrame(int frame)
		{
			// No bounds check and no FrameSwitchAction. frame must be a valid index into the
			// current sequence's Frames.
			currentFloatFrame = currentFrame = frame;
			UpdateSprite();
		}

		/// <summary>
		/// Gets a pixel position for the current animation frame. For example, this may be the position of an object's mouth
		/// which may be expressed in the pixel art. This function accounts for mirroring.
		/// </summary>
		/// <param name="boundingBox">A bounding box that defines where the animation is rendered on the screen</param>
		/// <param name="pixelPos">The position on the current fram ethat this function is returning</param>
		public Vector2 GetFramePixelPosition(Rectangle boundingBox, Point pixelPos)
		{
			int frame = CurrentSequence.Frames[CurrentFrame];
			bool mirrored = CurrentSequence.FlipHorizontally;
			if (frame < 0)
			{
				mirrored = !mirrored;
			}

			// pixelPos is in sprite pixels and is scaled by PixGame.PixelScale. When mirrored, X
			// is measured back from the right edge of the box.
			return new Vector2(
				(mirrored ? (boundingBox.Right - 1 - ((pixelPos.X + 1) * PixGame.PixelScale)) : (boundingBox.X + (pixelPos.X * PixGame.PixelScale))),
				(boundingBox.Y + (pixelPos.Y * PixGame.PixelScale)));
		}



		/// <summary>
		/// Get the coordinates for a specified coordinate set
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public PixAnimationCoordinates GetCoordinates(string name, PixColor color)
		{
			if (CoordinateSets == null)
				return null;
			// The first set whose name matches wins. Its colour must match on all four channels.
			foreach (PixAnimationCoordinateSet set in this.CoordinateSets)
			{
				if (set.Name == name)
				{
					return set.GetCoordinates(color);
				}
			}
			return null;
		}


		/// <summary>
		/// Given a sprite image world points that is from a sprite image world, compute
		/// a set of coordinates for the current sprite frame.
		/// 
		/// For a sprite, this means remapping the points of a sprites in a uber spritesheet
		/// to their actual screen pixels
		/// </summary>
		/// <param name="v"></param>
		public Point[] GetFramePoints(Point[] imagePoints)
		{
			Point[] result = new Point[imagePoints.Length];
			for (int i=0;i<imagePoints.Length;i++)
			{
				// Reduces sheet coordinates to frame-local ones. With SpriteWidth 64 and
				// PixelScale 4 a frame is 16 pixels wide, so X 37 maps to 5.
				result[i] = new Point(imagePoints[i].X % (SpriteWidth / PixGame.PixelScale), imagePoints[i].Y % (spriteHeight / PixGame.PixelScale));
			}
			return result;
		}



		/// <summary>
		/// Set the current frame position to a random position
		/// </summary>
		public void RandomizeFrame()
		{
			currentFloatFrame = PixGame.Random.Next()*currentSequence.Frames.Length;
			currentFrame = (int)Math.Floor(currentFloatFrame);
			UpdateSprite();
		}

		/// <summary>
		/// Set the current frame to a random frame of the current sequence without updating the sprite sub rectangle.
		/// </summary>
		public void RandomizeFrameLocked()
		{
			// Next(n) returns 0 to n-1. The sub rectangle is not updated, so the old image stays
			// on screen until Update next changes frames.
			currentFrame = PixGame.Random.Next(currentSequence.Frames.Length);
			currentFloatFrame = currentFrame;
		}

		/// <summary>
		/// Immediately set the position to the next animation frame (using floating point arithmetic to compute it)
		/// </summary>
		public void IncrementFrame()
		{
			currentFloatFrame++;
			// A zero-time Update sends the one-frame step through the normal path, so wrap-around,
			// finish handling and FrameSwitchAction all apply.
			Update(0);
		}

		/// <summary>
		/// The main update process for an animation
		/// </summary>
		/// <param name="secondsElapsed"></param>
		public void Update(float secondsElapsed)
		{
			// AnimationSpeed is in frames per second. At 12 and 0.1 seconds elapsed, the position
			// advances 1.2 frames.
			currentFloatFrame += currentSequence.AnimationSpeed * secondsElapsed;
			if (currentSequence.Loop == false && currentFloatFrame >= currentSequence.Frames.Length)
			{
				if (currentSequence.FinishAction != null)
				{
					// After the clamp below, the position sits on the last frame. Once another
					// frame's worth of time passes the end, FinishAction runs again.
					currentSequence.FinishAction.Invoke();
				}
				if (revertSequence!=null)
				{
					// The reverted sequence restarts at position 0 and fires its own
					// FrameSwitchAction.
					PlaySequence(revertSequence, 0, false);
					revertSequence = null;
					return;
				}
				else
				{
					// Clamp to this frame
					currentFloatFrame = currentSequence.Frames.Length - 1;
					return;
				}
			}

			int targetFrame = (int)Math.Floor(currentFloatFrame);

			if (currentFrame != targetFrame)
			{
				if (currentSequence.Loop==true || targetFrame < currentSequence.Frames.Length)
				{
					// When an animation sequence wraps around, it automatically shows the first frame of the sequence
					// The action that occurs, means we can skip ahead to another animation, manually change this sprite's feet, etc
					currentFrame = targetFrame % currentSequence.Frames.Length;
					if (currentSequence.FrameSwitchAction != null)
					{
						currentSequence.FrameSwitchAction.Invoke();
					}

					UpdateSprite();
				}
			}
			// Runs whether or not the frame changed. For example, on 4 frames, 3.8 + 0.5 = 4.3
			// shows frame 0 and leaves the position at 0.3.
			currentFloatFrame = currentFloatFrame % currentSequence.Frames.Length;
		}

		private void UpdateSprite()
		{
			// Abs makes a negative (mirrored) index use the same sheet cell. Frame 0 has no
			// mirrored form, since -0 equals 0.
			int totalX = Math.Abs(currentSequence.Frames[currentFrame] * spriteWidth);
			spriteSubRectangle.X = totalX % spriteSheetImage.Width;
			spriteSubRectangle.Y = (totalX / spriteSheetImage.Width) * spriteHeight;
		}
	}

	/// <summary>
	/// A named colour key paired with the pixel points drawn in that colour.
	/// </summary>
	public class PixAnimationCoordinates
	{
		public PixColor Color { get; set; }
		public Point[] Coordinates { get; set; }
	}

	public class PixAnimationCoordinateSet
	{
		public string Name
		{
			get;
			set;
		}
		public List<PixAnimationCoordinates> Coordinates { get; set; }

		public PixAnimationCoordinates GetCoordinates(PixColor color)
		{
			// Returns the first entry whose colour matches exactly, or null if none does.
			// Coordinates must not be null.
			foreach (PixAnimationCoordinates c in Coordinates)
			{
				if (c.Color == color)
				{
					return c;
				}
			}
			return null;
		}
	}
}
