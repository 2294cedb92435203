using System;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A speaker that walks left and right: it speeds up by RunSpeed per second while walking and
    /// slows down by drag, stays within its room's walk limits and passes through the room's
    /// exits into the next room.
    /// </summary>
    public class MovingActor : Speaker
    {
        /// <summary>
        /// How fast the speed closes on the top speed, RunSpeed / drag, per second.
        /// </summary>
        private const float drag = 16;

        private bool frozen;
        private float? targetX;
        private Action onArrive;

        /// <summary>
        /// Gets or sets how fast the actor speeds up while walking, in pixels per second squared.
        /// </summary>
        public float RunSpeed { get; set; }

        /// <summary>
        /// Gets the current horizontal acceleration: RunSpeed in the walking direction, or 0.
        /// </summary>
        public float Acceleration { get; private set; }

        /// <summary>
        /// Gets or sets the direction the actor walks in of its own accord: -1 left, 1 right, 0
        /// stands.
        /// </summary>
        protected int WalkDirection { get; set; }

        /// <summary>
        /// Gets whether the actor may move of its own accord, which Freeze stops.
        /// </summary>
        public bool CanMove => !frozen;

        /// <summary>
        /// Gets whether the actor is walking to a GoToX target.
        /// </summary>
        internal bool IsGoingToX => targetX != null;

        /// <summary>
        /// Gets or sets whether the walk limits and exits are ignored, so the actor may walk
        /// anywhere.
        /// </summary>
        public bool IgnoreBounds { get; set; }

        /// <summary>
        /// Gets or sets whether the actor leaves a room where thrown objects may
        /// (Room.HasObjectLeft/Right) rather than where the player may (Room.HasLeftExit/RightExit).
        /// </summary>
        public bool ObeyObjectBounds { get; set; }

        /// <summary>
        /// Gets or sets a left walk limit on top of the room's, such as the top of a ladder.
        /// </summary>
        public float ForceStartMoveX { get; set; } = float.MinValue;

        /// <summary>
        /// Gets or sets a right walk limit on top of the room's.
        /// </summary>
        public float ForceEndMoveX { get; set; } = float.MaxValue;

        /// <summary>
        /// Gets the leftmost X the actor may walk to.
        /// </summary>
        public float StartMoveX => Math.Max(Room.StartMoveX, ForceStartMoveX);

        /// <summary>
        /// Gets the rightmost X the actor's right edge may walk to.
        /// </summary>
        public float EndMoveX => Math.Min(Room.EndMoveX, ForceEndMoveX);

        public MovingActor()
        {
            RunSpeed = 300 * PixGame.PixelScale;
        }

        /// <summary>
        /// Walks until MidX reaches x.
        /// </summary>
        public void GoToX(float x)
        {
            GoToX(x, null);
        }

        /// <summary>
        /// Walks until MidX reaches x, then stops and calls onArrive. A walk limit in the way ends
        /// the walk there.
        /// </summary>
        public void GoToX(float x, Action onArrive)
        {
            targetX = x;
            this.onArrive = onArrive;
        }

        /// <summary>
        /// Stops at once and drops any GoToX target with its callback.
        /// </summary>
        public void Stop()
        {
            targetX = null;
            onArrive = null;
            WalkDirection = 0;
            Halt();
        }

        /// <summary>
        /// Stops the actor moving of its own accord (GoToX still walks it).
        /// </summary>
        public void Freeze()
        {
            frozen = true;
            WalkDirection = 0;
        }

        public void Unfreeze()
        {
            frozen = false;
        }

        /// <summary>
        /// Lifts the forced walk limits.
        /// </summary>
        public void ClearForceStart()
        {
            ForceStartMoveX = float.MinValue;
            ForceEndMoveX = float.MaxValue;
        }

        /// <summary>
        /// Shows the next frame of the current sequence, so a standing actor shifts while talking.
        /// </summary>
        public void SwitchPose()
        {
            Animation.SetFrame((Animation.CurrentFrame + 1) % Animation.CurrentSequence.Frames.Length);
        }

        /// <summary>
        /// Walks by the Left and Right inputs, or to where the screen is tapped.
        /// </summary>
        protected void WalkByInput()
        {
            PixInputManager input = PixGame.InputManager;
            WalkDirection = (input.IsDown("Right") ? 1 : 0) - (input.IsDown("Left") ? 1 : 0);
            foreach (PixGesture gesture in input.Gestures)
            {
                if (gesture.GestureType == EGestureType.Tap)
                {
                    GoToX(gesture.Position.X + Scene.CameraX);
                }
            }
        }

        public override void Update(float secondsElapsed)
        {
            if (WalkDirection != 0)
            {
                // Walking of its own accord overrides a GoToX.
                targetX = null;
                onArrive = null;
            }
            int direction = targetX != null ? Math.Sign(targetX.Value - MidX) : WalkDirection;
            Acceleration = direction * RunSpeed;
            // Exact for any frame time: the speed closes on Acceleration / drag exponentially.
            float topSpeed = Acceleration / drag;
            DX = topSpeed + (DX - topSpeed) * (float)Math.Exp(-drag * secondsElapsed);
            if (direction == 0)
            {
                if (DX != 0 && Math.Abs(DX) < PixGame.PixelScale)
                {
                    Halt();
                }
            }
            else if (Animation != null)
            {
                string walk = direction < 0 ? "WalkLeft" : "WalkRight";
                if (Animation.CurrentSequence.Name != walk && Animation.HasSequence(walk))
                {
                    Animation.PlaySequence(walk);
                }
            }
            if (Animation != null && IsWalkSequence())
            {
                Animation.CurrentSequence.AnimationSpeed = Math.Abs(DX) * .02f;
            }

            float startMidX = MidX;
            base.Update(secondsElapsed);

            bool blocked = false;
            if (Room != null && !IgnoreBounds)
            {
                if (X < StartMoveX && !CanLeave(-1))
                {
                    X = StartMoveX;
                    blocked = DX < 0;
                }
                if (X + Width > EndMoveX && !CanLeave(1))
                {
                    X = EndMoveX - Width;
                    blocked = DX > 0;
                }
            }
            if (blocked)
            {
                DX = 0;
            }
            if (targetX != null && (blocked || (targetX.Value - MidX) * (targetX.Value - startMidX) <= 0))
            {
                if (!blocked)
                {
                    MidX = targetX.Value;
                }
                Action arrived = onArrive;
                targetX = null;
                onArrive = null;
                Halt();
                arrived?.Invoke();
            }
            if (Room != null && (MidX < Room.StartX || MidX >= Room.EndX))
            {
                Room next = AdventureGameState.Instance.GetContainingRoom(this);
                if (next != null)
                {
                    Room = next;
                }
            }
        }

        /// <summary>
        /// Whether the room lets the actor walk out on one side; a forced limit never does.
        /// </summary>
        private bool CanLeave(int side)
        {
            if (side < 0)
            {
                return ForceStartMoveX == float.MinValue && (ObeyObjectBounds ? Room.HasObjectLeft(Y + Height) : Room.HasLeftExit);
            }
            return ForceEndMoveX == float.MaxValue && (ObeyObjectBounds ? Room.HasObjectRight(Y + Height) : Room.HasRightExit);
        }

        private bool IsWalkSequence()
        {
            string name = Animation.CurrentSequence.Name;
            return name == "WalkLeft" || name == "WalkRight";
        }

        /// <summary>
        /// Zeroes the speed and shows the first frame of the walk, which is the standing pose.
        /// </summary>
        private void Halt()
        {
            DX = 0;
            Acceleration = 0;
            if (Animation != null && IsWalkSequence())
            {
                Animation.CurrentSequence.AnimationSpeed = 0;
                Animation.SetFrame(0);
            }
        }
    }
}
