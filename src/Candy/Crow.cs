using System;
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// A crow perched on the scarecrow. It flies to points or after objects, can carry one object
    /// hanging below it, and flies back to its perch.
    /// </summary>
    public class Crow : RoomObject
    {
        private float flySpeed = PixGame.PixelScale * 60;
        private bool flying;
        private bool returning;
        private Vector2 perch;
        private Vector2 targetPosition;
        private RoomObject targetObject;
        private Action arriveAction;
        private RoomObject heldObject;

        /// <summary>
        /// An aggressive crow dives at the player who tries to shoo it off its perch.
        /// </summary>
        public bool IsAgressive { get; set; }

        public Crow()
        {
            Name = "Crow";
            ActionString = "Shoo Crow";
            LookAtString = "Those crows aren't scared\nof the scarecrow at all.";
            Animation = new PixAnimation("Crow");
            Animation.AddSequence("MovingOnScareCrow", new int[] { 0, 0, 1, 0, 2 }, 2, true);
            Animation.AddSequence("FlyLeft", new int[] { 3, 4 }, 8, true);
            Animation.AddSequenceMirrorX("FlyRight", "FlyLeft");
        }

        public void Caw()
        {
            PlaySound("Crow");
        }

        public void FlyTo(Vector2 position)
        {
            FlyTo(position, null);
        }

        /// <summary>
        /// Flies until its middle reaches the position, then calls onArrive, which may be null.
        /// </summary>
        public void FlyTo(Vector2 position, Action onArrive)
        {
            StartFlying(onArrive);
            targetPosition = position;
            targetObject = null;
        }

        /// <summary>
        /// Flies after the object, wherever it moves, until it reaches its middle.
        /// </summary>
        public void FlyToTarget(RoomObject target, Action onArrive)
        {
            StartFlying(onArrive);
            targetObject = target;
        }

        /// <summary>
        /// Flies back to where it perched before it first took off.
        /// </summary>
        public void FlyBack(Action onArrive)
        {
            FlyTo(perch, onArrive);
            returning = true;
        }

        /// <summary>
        /// Carries the object below it until ReleaseObject.
        /// </summary>
        public void GrabObject(RoomObject roomObject)
        {
            heldObject = roomObject;
        }

        /// <summary>
        /// Lets go of the carried object, which falls from there.
        /// </summary>
        public void ReleaseObject()
        {
            heldObject = null;
        }

        private void StartFlying(Action onArrive)
        {
            if (!flying)
            {
                perch = MidPoint;
                flying = true;
            }
            returning = false;
            arriveAction = onArrive;
        }

        /// <summary>
        /// Shooing makes it caw while the player remarks on it; an aggressive crow on its perch dives
        /// at the player instead.
        /// </summary>
        public override bool Interact(RoomObject entity)
        {
            Caw();
            if (IsAgressive && entity is AdventurePlayer && !flying)
            {
                FlyTo(new Vector2(entity.MidX, entity.Y), () => FlyBack(() => Animation.PlaySequence("MovingOnScareCrow")));
                InGame.Instance.Player.SayText("Yikes! That crow won't\nlet me near the scarecrow!");
                return true;
            }
            return base.Interact(entity);
        }

        public override void Update(float secondsElapsed)
        {
            if (flying)
            {
                Vector2 target = targetObject != null ? targetObject.MidPoint : targetPosition;
                Vector2 toTarget = target - MidPoint;
                if (toTarget.Length() <= flySpeed * secondsElapsed)
                {
                    MidPoint = target;
                    DX = DY = 0;
                    // Away from the perch it hovers where it arrived until told to fly on, and a
                    // FlyTo from the callback keeps the old perch.
                    flying = !returning;
                    Action arrived = arriveAction;
                    arriveAction = null;
                    targetObject = null;
                    arrived?.Invoke();
                }
                else
                {
                    toTarget.Normalize();
                    DX = toTarget.X * flySpeed;
                    DY = toTarget.Y * flySpeed;
                    string fly = DX < 0 ? "FlyLeft" : "FlyRight";
                    if (Animation.CurrentSequence.Name != fly)
                    {
                        Animation.PlaySequence(fly);
                    }
                }
            }
            base.Update(secondsElapsed);
            if (heldObject != null)
            {
                heldObject.MidX = MidX;
                heldObject.Y = BoundingBox.Bottom;
                heldObject.DX = heldObject.DY = 0;
            }
        }
    }
}
