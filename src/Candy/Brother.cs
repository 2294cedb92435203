/*
 * Gives the little brother actor its behaviors and a water-squirting effect whose particles are
 * clamped and lit by the rooms they pass through. The Brother constructor publishes itself as
 * Brother.Instance, which WaterParticle reads on every particle update to find the brother's room,
 * and which Costume.PutOn uses to swap his animation and text. Each Update first adjusts collision
 * priority, then may start a squirt, then emits particles through DoSquirt at a fixed rate before
 * the base update runs. The shared static Water particle type is created and registered during
 * content loading, and DoSquirt rewrites its BaseY before every emit.
 */
using System;
using System.Collections.Generic;
using PixelEngine;
using AdventureLib;
using Microsoft.Xna.Framework;

namespace Candy
{
    public class WaterParticle : SimplePhysicsParticle
    {
        /// <summary>
        /// Clamps the particle horizontally to the brother's current room, then recolors it by the
        /// light of the room in that zone that now contains it. The clamp runs first so the
        /// containing-room lookup sees the corrected position. A particle with no containing room
        /// returns false without reaching the base physics update.
        /// </summary>
        public override bool UpdateParticle(PixParticle particle, float secondsElapsed)
        {
            Room room = Brother.Instance.Room;
            // Only moving particles are clamped, and zeroing DX ends the check for that particle.
            // A side is clamped only when no object sits past that edge at the particle's height,
            // so a side with such an object is left open.
            if (particle.DX != 0)
            {
                if (!room.HasObjectLeft(particle.Y) && particle.X < room.StartMoveX)
                {
                    particle.X = room.StartMoveX;
                    particle.DX = 0;
                }
                if (!room.HasObjectRight(particle.Y) && particle.X > room.EndMoveX)
                {
                    particle.X = room.EndMoveX;
                    particle.DX = 0;
                }
            }

            Room containingRoom = InGame.Instance.GetContainingRoom(room.Zone, particle.X, particle.Y);
            if (containingRoom == null)
                return false;
            // The fixed tint is multiplied by the containing room's light color, so a particle
            // that crosses into a darker room darkens with it.
            particle.Color = new PixColor(85, 161, 239, 200) * containingRoom.LightColor;
            return base.UpdateParticle(particle, secondsElapsed);
        }
    }

    public class Brother : BehavingActor, IScarableEntity
    {
        /// <summary>
        /// Seconds between emitted particles while squirting; with the 0.25 s burst set by
        /// StartSquirt this gives about five particles per burst.
        /// </summary>
        private const float squirtRate = 0.05f;
        /// <summary>
        /// Particle type shared by every squirt, assigned and registered under the key "Water" in
        /// CandyGame.LoadContent; it must be set before DoSquirt runs.
        /// </summary>
        public static WaterParticle Water;

        private float squirtSeconds;
        /// <summary>
        /// Time accumulated toward the next particle. It is not reset when a burst ends, so
        /// leftover time carries into the next burst.
        /// </summary>
        private float squirtRemainder;
        private bool saidBatmobile = false;

        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed brother.
        /// WaterParticle and Costume.PutOn reach the brother through it.
        /// </summary>
        public static Brother Instance { get; private set; }

        public Costume Costume { get; set; }

        public Brother()
        {
            Instance = this;
            Animation = new PixAnimation(PixGame.Instance.GetImage("BrotherCrusader"));
            Animation.AddSequence("Stand", new int[] {0, 1}, 0, false);
            Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true, Step);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            Animation.CurrentSequence.AnimationSpeed = Math.Abs(DX) * .02f;
            Depth = .29f;
            // Speeds are in screen pixels, so they scale with PixelScale, which the CandyGame
            // constructor sets before content loads.
            RunSpeed = 600 * PixGame.PixelScale;

            ObeyObjectBounds = true;
            ActionString = "Tickle Little Brother";
            CollisionPriority = 0.3f;
            
            AddBehavior("FindObject", new FindObjectBehavior());

            // Behaviors are registered by name and later fetched with GetBehavior and cast, so
            // each name must keep the type that its casts expect. The follow offset is 20 scaled
            // pixels.
            AddBehavior("FollowAndTalk", new FollowAndTalkBehavior());
            ((FollowAndTalkBehavior)GetBehavior("FollowAndTalk")).FollowOffset = PixGame.PixelScale * 20;
            AddBehavior("Wander", new WanderBehavior());
            ((WanderBehavior)GetBehavior("Wander")).MessWithStuff = true;
            ((WanderBehavior)GetBehavior("Wander")).PickStuffUp = true;
            AddBehavior("Idle",new ActorBehavior());
            // Two idle actions of equal weight: one starts wandering with SecondsBetween 1, the
            // other follows the player with SecondsBetween 10.
            List<IdleAction> actions = new List<IdleAction>();
            actions.Add(new IdleAction() { IdleChanceWeight = 1, SecondsBetween = 1,
                Action = () => ((WanderBehavior)GetBehavior("Wander")).StartWander() });
            actions.Add(new IdleAction()
            {
                IdleChanceWeight = 1,
                SecondsBetween = 10,
                Action = () => ((FollowAndTalkBehavior)GetBehavior("FollowAndTalk")).StartFollow(InGame.Instance.Player)
            });
            IdleBehavior = new IdleBehavior() { IdleActions = actions };

            // The brother cannot open doors until StartWander enables it.
            CanOpenDoors = false;
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            // Registering here and unregistering in RemovedFromGame keeps the brother in the
            // scarable list only while he is in the game.
            InGame.Instance.ScarableEntities.Add(this);
        }

        public override void RemovedFromGame()
        {
            base.RemovedFromGame();
            InGame.Instance.ScarableEntities.Remove(this);
        }

        public void StartSquirt()
        {
            // Sets the burst length, which Update counts down while emitting a particle every
            // squirtRate seconds. Calling this again during a burst restarts it at 0.25 s; it does
            // not add to the remaining time.
            squirtSeconds = 0.25f;
        }

        private void DoSquirt()
        {
            // Moves the shared particle type's floor to this room's floor before each emit,
            // because the type is shared and its last BaseY would otherwise carry over from
            // another room.
            Water.BaseY = Room.FloorMid;

            // Origin is the bounding box's right edge when the sequence is flipped (facing right)
            // and X otherwise. Y is one scaled pixel lower on frame 0 than on other frames.
            // Horizontal speed is 70 scaled pixels toward the facing side plus a tenth of
            // Acceleration: at PixelScale 8 that is ±560 before the acceleration term.
            InGame.Instance.PixelParticleSystem.Emit("Water", Animation.CurrentSequence.FlipHorizontally ? BoundingBox.Right : X,
                Animation.CurrentFrame == 0 ? Y + PixGame.PixelScale * 8 : Y + PixGame.PixelScale * 7,
                (Animation.CurrentSequence.FlipHorizontally ? 1 : -1) *
                PixGame.PixelScale * 70 + Acceleration * .1f, 0f, .2f, new PixColor(85, 161, 239, 200) * Room.LightColor);
        }

        private void Step()
        {
        }

        public void StartWander()
        {
            // Door opening is enabled here and stays enabled afterwards.
            CanOpenDoors = true;
            Animation.PlaySequence("Stand");
            // Running behaviors are cleared before Wander is started.
            ClearBehaviors();
            ((WanderBehavior)GetBehavior("Wander")).StartWander();
        }

        public override bool Interact(RoomObject entity)
        {
            SayText("Hee hee!", 2);
            // A forced follow is left running. Any other state, including an ordinary follow, is
            // replaced by wandering.
            if (!(CurrentBehavior is FollowAndTalkBehavior && ((FollowAndTalkBehavior)CurrentBehavior).ForceFollow))
                StartWander();
            return true;
        }

        public override void Update(float secondsElapsed)
        {
            // Holding an item raises collision priority from the default 0.3 to 0.6, and the
            // priority drops back once the item is gone.
            if (Item != null)
                CollisionPriority = 0.6f;
            else
                CollisionPriority = 0.3f;

            if (Costume.Name == "Bandit" && PixGame.Random.Next() < 0.01f && Room.Zone == InGame.Instance.CurrentRoom.Zone)
                StartSquirt();

            // Emits a whole number of particles per frame from the accumulated time. With 0.12 s
            // elapsed and an empty remainder, two particles are emitted and 0.02 s carries over.
            // The countdown can go below zero on the last frame, and the time already added still
            // emits.
            if (squirtSeconds > 0)
            {
                squirtSeconds -= secondsElapsed;
                squirtRemainder += secondsElapsed;
                while (squirtRemainder > squirtRate)
                {
                    DoSquirt();
                    squirtRemainder -= squirtRate;
                }
            }
            // Base update runs after squirting, so the particles use this frame's position and
            // animation frame.
            base.Update(secondsElapsed);
        }

        public void Scare(RoomObject scaringEntity)
        {
            // Speaks the line at most once per brother instance: only in the "Caped Crusader"
            // costume, only when scared by the object named "Remote Controlled Bat", and only when
            // he can speak. The flag lives only on the instance and is not saved.
            if (!saidBatmobile && scaringEntity.Name == "Remote Controlled Bat" && Costume.Name == "Caped Crusader" && CanSpeak())
            {
                SayText("To the Batmobile!");
                saidBatmobile = true;
            }
        }
    }
}
