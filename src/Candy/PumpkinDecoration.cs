/*
 * A flickering jack-o'-lantern. Update sometimes picks a new target brightness between a floor and
 * MaxStrength, then eases toward it by 10% of the gap each frame. Draw overlays the carving image
 * tinted by that brightness. The floor is the larger of MinStrength and 80% of the room's
 * LightLevel, so the room must be a CandyRoom.
 */
using System;
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class PumpkinDecoration : InteractableEntity
    {
        public float MinStrength { get; set; }
        public float MaxStrength { get; set; }
        private float desiredLightStrength;
        private float lightStrength;
        private PixImage overlayImage;

        public PumpkinDecoration(string pumpkinImage, string carvingImage) : base(pumpkinImage)
        {
            Name = "Pumpkin";
            overlayImage = PixGame.Instance.GetImage(carvingImage);
            MinStrength = .5f;
            MaxStrength = 1f;
            desiredLightStrength = lightStrength = MaxStrength;
            Depth = .57f;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if (PixGame.Random.Next() < .1f)
            {
                // For example, a LightLevel of 0.75 gives a floor of 0.6, above the default 0.5,
                // so the target falls between 0.6 and 1.
                float minStrength = Math.Max(MinStrength, (Room as CandyRoom).LightLevel * .8f);
                desiredLightStrength = minStrength + PixGame.Random.Next() * (MaxStrength - minStrength);
            }
            lightStrength = PixUtil.Lerp(lightStrength, desiredLightStrength, .1f);
        }

        public override void Draw()
        {
            base.Draw();
            // The overlay is drawn at a depth just 0.001 from the pumpkin's, with white scaled by
            // lightStrength as its tint.
            Scene.DrawImage(overlayImage, X, Y, Depth - .001f, PixColor.White * lightStrength, PixGame.PixelScale);
        }
    }
}
