/*
 * A popcorn ball that, when hit after being dropped, scatters three kernel particles and, in the
 * second neighbour's front yard, attracts the crows to it. Kernels come from a shared pool and are
 * tracked in a static list so the oldest can be recycled. Each kernel draws itself as one scaled
 * pixel and hands itself back through PopcornBall.RemoveKernel once flagged for removal.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;
using System;
using System.Collections.Generic;

namespace Candy
{
    public class PopcornKernel : MovingRoomObject
    {
        /// <summary>
        /// Seconds since Initialize. It is checked when the kernel is added to the game again.
        /// </summary>
        private float lifeTime;
        private bool remove;
        private Rectangle destRect;
        public PopcornKernel()
        {
            Image = PixGame.Instance.SingleWhitePixelImage;
            SrcRectangle = new Rectangle(0, 0, PixGame.PixelScale, PixGame.PixelScale);
            destRect = new Rectangle(0, 0, PixGame.PixelScale, PixGame.PixelScale);
            Color = new PixColor(255, 255, 218);
            Depth = 0.21f;
        }

        public override void Initialize()
        {
            base.Initialize();
            lifeTime = 0f;
            remove = false;
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            // A kernel is flagged for removal only when it is re-added after more than 30 seconds.
            // Update then returns it on its next tick.
            if (lifeTime > 30f)
            {
                remove = true;
            }
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            lifeTime += secondsElapsed;
            if (remove)
                PopcornBall.RemoveKernel(this);
        }

        /// <summary>
        /// Draws a filled PixelScale square at the kernel's position. When lit, it is tinted by the
        /// room's light colour.
        /// </summary>
        protected override void DrawObject(PixDrawable obj, bool isLit)
        {
            if (!IsVisible(obj))
                return;
            destRect.X = (int)X;
            destRect.Y = (int)Y;
            Scene.DrawRectangle(ref destRect, Depth, isLit ? Color * Room.LightColor : Color);
        }
    }

    public class PopcornBall : WardrobeItem
    {
        /// <summary>
        /// Shared pool of kernels, created with a size of 20 in the ball constructor.
        /// </summary>
        private static ObjectPool<PopcornKernel> kernelPool;
        private static List<PopcornKernel> activeKernels = new List<PopcornKernel>();
        /// <summary>
        /// False between a drop and the first Hit after it. While true, Hit adds no kernels.
        /// </summary>
        private bool hit;

        public PopcornBall() : base("PopcornBall")
        {
            Name = "Popcorn Ball";
            LookAtString = "Mom only lets us eat wrapped candy.\nPlus, it's stale...";
            kernelPool = new ObjectPool<PopcornKernel>(20);
        }

        /// <summary>
        /// Returns the kernel to the pool, then takes it out of its room and out of the active
        /// list.
        /// </summary>
        public static void RemoveKernel(PopcornKernel kernel)
        {
            kernelPool.ReleaseObject(kernel);
            kernel.Room.RemoveObject(kernel);
            activeKernels.Remove(kernel);
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            // Being added to the game marks the ball as already hit, so kernels burst only after
            // it has been dropped.
            hit = true;
        }

        public override bool Drop(RoomObject entity, bool useMomentum)
        {
            bool ret = base.Drop(entity, useMomentum);
            hit = false;
            return ret;
        }

        public override void Hit()
        {
            if (!hit)
            {
                // create pop kernels
                for (int i = 0; i < 3; i++)
                {
                    // Recycles the oldest kernel first. For example, with 21 active kernels, the
                    // one at index 0 is removed before a new one is taken.
                    if (activeKernels.Count > 20)
                        RemoveKernel(activeKernels[0]);
                    PopcornKernel kernel = kernelPool.ObtainObject();
                    kernel.MidPoint = MidPoint;
                    Room.AddObject(kernel);
                    // Horizontal speed is the ball's speed scaled by half the random draw. The
                    // kernel rises at 20 plus the draw times 20 times PixelScale.
                    kernel.DX = DX * PixGame.Random.Next() * 0.5f;
                    kernel.DY = -20f - PixGame.Random.Next() * 20f * PixGame.PixelScale;
                    activeKernels.Add(kernel);
                }
                // Set before the distraction, so further hits add nothing until the ball is
                // dropped again.
                hit = true;
                // create distraction
                if (Room is Neighbor2FrontYard)
                    (Room as Neighbor2FrontYard).AttractCrows(this);
            }
            base.Hit();
        }
    }
}
