/*
 * A carvable pumpkin that draws a flickering light overlay over its image. Using it while holding
 * the serrated knife opens the carving popup. Placing it on the end table saves a flag and awards
 * an achievement. The overlay mask is built once in the constructor, Update eases the overlay
 * strength toward a randomly chosen target, and Draw uses that strength as the overlay's
 * brightness.
 */
using AdventureLib;
using PixelEngine;
using System;

namespace Candy
{
    public class Pumpkin : InventoryItem
    {
        public static Pumpkin Instance { get; private set; }
        private float desiredLightStrength, lightStrength;
        public PixImage OverlayImage { get; private set; }
        public float MinStrength { get; set; }
        public float MaxStrength { get; set; }
        private PumpkinCarvingUI carvingUI;
        /// <summary>
        /// The pumpkin counts as carved once at least one pixel has been cut in the popup.
        /// </summary>
        public bool IsCarved { get => carvingUI.NumCarvedPixels > 0; }
        public int NumCarvedPixels { get => carvingUI.NumCarvedPixels; }

        public Pumpkin() : base("Pumpkin")
        {
            Instance = this;
            Name = "Pumpkin";
            ActionString = "Carve Pumpkin";
            // create overlay image
            int width = Image.Width / PixGame.PixelScale;
            int height = Image.Height / PixGame.PixelScale;
            // On the N3DS store build, the mask texture is padded to power-of-two sides (for
            // example, 13 becomes 16). Its logical size is restored after creation.
            if (AppStore.StoreType == EAppStore.N3DS)
            {
                width = PixUtil.GetNextPowerOfTwo(width);
                height = PixUtil.GetNextPowerOfTwo(height);
            }
            PixColor[] data = new PixColor[width * height];
            for (int y = 0; y < Image.Height / PixGame.PixelScale; y++)
            {
                for (int x = 0; x < Image.Width / PixGame.PixelScale; x++)
                {
                    // Row stride is the padded width, so any padding columns and rows stay empty.
                    int dataIndex = x + y * width;
                    // Fills columns 1 to 11 from row 3 downward, but on rows 3 and 12 only columns
                    // 2 to 10 are filled.
                    if (x > 0 && x < 12 && y > 2)
                    {
                        if ((y != 3 && y != 12) || (x > 1 && x < 11))
                            data[dataIndex] = new PixColor(1, 1, 1, 1);
                    }
                }
            }
            OverlayImage = PixImage.FromColorData(data, width, height);
            if (AppStore.StoreType == EAppStore.N3DS)
            {
                OverlayImage.Width = Image.Width / PixGame.PixelScale;
                OverlayImage.Height = Image.Height / PixGame.PixelScale;
            }
            MinStrength = 0.5f;
            MaxStrength = 1f;
            desiredLightStrength = lightStrength = MaxStrength;
            carvingUI = new PumpkinCarvingUI();
        }

        /// <summary>
        /// Only the player can take it, and not while it sits on the end table.
        /// </summary>
        public override InventoryItem Pickup(PixEntity entity, bool playSound)
        {
            if (!(entity is AdventurePlayer))
                return null;
            if (Container is EndTable)
            {
                InGame.Instance.Player.SayText("I should leave it.\nIt looks good here.");
                return null;
            }
            return base.Pickup(entity, playSound);
        }

        /// <summary>
        /// Always allows the move. Putting it on the end table also saves the PumpkinOnTable flag
        /// and awards the achievement when an achievement interface exists.
        /// </summary>
        public override bool CanPutInContainer(ItemContainer container)
        {
            if (container is EndTable)
            {
                PixSaveState.SetBool("PumpkinOnTable", true);
                PixSaveState.Save();
                if (AppStore.AchievementInterface != null)
                    AppStore.AchievementInterface.AwardAchievement("PumpkinCarved");
            }
            return true;
        }

        /// <summary>
        /// Carving needs the player to hold the serrated knife. The game is paused before the popup
        /// shows.
        /// </summary>
        public override bool Interact(RoomObject entity)
        {
            if (entity is AdventurePlayer)
            {
                if (InGame.Instance.Player.Item is SerratedKnife)
                {
                    PixGame.Instance.PauseGame();
                    InGame.Instance.ShowPopup(carvingUI);
                    return true;
                }
                InGame.Instance.Player.SayText("With what?");
                return false;
            }
            return false;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            if (PixGame.Random.Next() < 0.1f)
            {
                // The flicker floor is the larger of MinStrength and the room light, capped at
                // 0.9. For example, room light 0.3 gives 0.5 and room light 1 gives 0.9, and the
                // new target then lies between that floor and MaxStrength.
                float minStrength = Math.Min(Math.Max(MinStrength, (Room as CandyRoom).LightLevel), 0.9f);
                desiredLightStrength = minStrength + PixGame.Random.Next() * (MaxStrength - minStrength);
            }
            // Moves a tenth of the remaining gap each frame: going from 1.0 toward 0.6, the first
            // step gives 0.96.
            lightStrength = PixUtil.Lerp(lightStrength, desiredLightStrength, 0.1f);
        }

        public override void Draw()
        {
            base.Draw();
            // Drawn at a tiny depth offset from the pumpkin and scaled by PixelScale so the
            // one-cell-per-pixel mask covers the full image.
            Scene.DrawImage(OverlayImage, X, Y, Depth - 0.00001f, PixColor.White * lightStrength, PixGame.PixelScale);
        }
    }
}
