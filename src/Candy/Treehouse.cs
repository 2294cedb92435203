/*
 * Builds the treehouse interior with raised floors, candy, a first aid kit holding an eye patch
 * and, unless ScaredTreehouseKid is saved, the treehouse kid. It also shows the hanging band from
 * the first neighbour's yard. Update and Draw fetch that room's Hanger each frame and act only
 * while an item hangs on it.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
    public class Treehouse : OutsideRoom
    {
        public Treehouse() : base("Treehouse", 0, 0, "TreehouseBackdrop") 
        {
            FloorFrontOffset = FloorMidOffset = FloorBackOffset = PixGame.PixelScale * 15;

            StartMoveX = StartX + PixGame.PixelScale * 2;
            EndMoveX = EndX - PixGame.PixelScale * 6;

            if (!PixSaveState.HasKey("ScaredTreehouseKid"))
            {
                AddObject(new TreeHouseKid(), PixGame.PixelScale * 3, FloorMid);
            }

            AddObject(new TreehouseCandy(), PixGame.PixelScale * 4, FloorMid);

            FirstAidKit firstAidKit = new FirstAidKit();
            AddObject(firstAidKit, PixGame.PixelScale * 34, FloorMid - PixGame.PixelScale * 4);
            AddItemToContainer(new EyePatch(), firstAidKit);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            HangingBand hangingBand = (InGame.Instance.GetRoom("FrontYardNeighbor1") as Neighbor1FrontYard).Hanger;
            if (hangingBand.Item != null)
            {
                // Updating the band from here keeps its motion advancing while this room is the
                // one being updated.
                hangingBand.Update(secondsElapsed);
            }
        }

        public override void Draw()
        {
            base.Draw();

            HangingBand hangingBand = (InGame.Instance.GetRoom("FrontYardNeighbor1") as Neighbor1FrontYard).Hanger;

            if (hangingBand.Item != null)
            {
                // Crops the band image to its width and EquilibriumLength and draws it at a fixed
                // point, 11 and 12 units from the room's start corner.
                Rectangle srcRect = new Rectangle(0, 0, (int)hangingBand.Width, (int)hangingBand.EquilibriumLength);

                float x = StartX + PixGame.PixelScale * 11;
                float y = StartY + PixGame.PixelScale * 12;

                scene.DrawImage(hangingBand.Image, x, y, 0.989f, ref srcRect);

                // The item uses frame 0 of its Down sequence and keeps the horizontal offset it
                // has from the band in the yard. Its top is placed half its height above the
                // band's lower end, so its centre sits on that end.
                srcRect = hangingBand.Item.Animation.GetFrameRectangle("Down", 0);
                scene.DrawImage(hangingBand.Item.Image, x + (hangingBand.Item.X - hangingBand.X), y + (hangingBand.EquilibriumLength - hangingBand.Item.Height / 2f), 0.989f, ref srcRect);
            }
        }
    }
}
