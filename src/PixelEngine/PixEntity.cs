/*
 * Sprite entity that moves by its own velocity and gravity and takes its frame, flips and
 * collision-mask window from an optional animation. Each Update advances the animation, copies its
 * frame rectangle and flips, adds gravity to DY, moves by DX and DY, and then aligns the mask with
 * the new frame.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    public class PixEntity : PixDrawable
    {
        public PixEntity()
        {
        }

        [XmlIgnore]
        public float Speed
        {
            // Length of the velocity vector, e.g. DX 3 and DY 4 give 5.
            get { return (float)Math.Sqrt(DX * DX + DY * DY); }
        }

        private PixAnimation animation;

        public override PixImage Image
        {
            get
            {
                return base.Image;
            }
            set
            {
                base.Image = value;
                // While an animation is attached, the size stays the frame size, not whatever the
                // base setter leaves.
                if (animation != null)
                {
                    width = animation.SpriteWidth;
                    height = animation.SpriteHeight;
                }
            }
        }

        [XmlIgnore]
        public virtual PixAnimation Animation
        {
            get { return animation; }
            set
            {
                // The field is set before Image so that the overriding Image setter sees the new
                // animation; null leaves Image and size unchanged.
                animation = value;
                if (animation != null)
                {
                    Image = animation.SpriteSheetImage;
                    width = animation.SpriteWidth;
                    height = animation.SpriteHeight;
                }
            }
        }

        public virtual void GetSrcRectangleFromAnimation()
        {
            SrcRectangle = animation.SpriteSubRectangle;
        }

        [XmlIgnore]
        public float Gravity;

        [XmlIgnore]
        public float DX;
        [XmlIgnore]
        public float DY;

        public override void Update(float secondsElapsed)
        {
            if (animation != null)
            {
                animation.Update(secondsElapsed);
                GetSrcRectangleFromAnimation();

                SpriteEffects = (animation.CurrentFrameIsMirrored ? SpriteEffects.FlipHorizontally : 0)
                    | (animation.CurrentSequence.FlipVertically ? SpriteEffects.FlipVertically : 0);
            }

            if (Gravity != 0)
            {
                // Velocity changes before position, so this frame's move already uses the new DY:
                // Gravity 10, DY 0 and 0.5 s give DY 5 and Y += 2.5.
                DY += Gravity * secondsElapsed;
            }

            if (DX != 0)
            {
                X += DX * secondsElapsed;
            }

            if (DY != 0)
            {
                Y += DY * secondsElapsed;
            }

            if (animation != null)
            {
                UpdateMaskFromAnimation();
            }
        }
        public void UpdateMaskFromAnimation()
        {
            UpdateMaskFromAnimation(mask);
        }
        public void UpdateMaskFromAnimation(PixMask mask)
        {
            if (mask != null)
            {
                // Points the mask at the current frame in the sheet, shifted by the mask image's
                // offsets, and copies the flips so mask tests match the drawn sprite; animation
                // must be set.
                mask.MaskRectangle = new Rectangle(animation.SpriteSubRectangle.X + mask.Image.XOffset,
                                                    animation.SpriteSubRectangle.Y + mask.Image.YOffset,
                                                    animation.SpriteSubRectangle.Width,
                                                    animation.SpriteSubRectangle.Height);
                mask.SpriteEffects = SpriteEffects;
            }
        }

        public void GenerateCollisionMaskFromAnimation()
        {
            // The mask covers the whole sheet; UpdateMaskFromAnimation then narrows it to one
            // frame.
            mask = new PixMask(Animation.SpriteSheetImage);
        }
    }
}
