using System.Collections.Generic;
using System.Linq;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Walks the actor about its room with pauses between walks. It may talk, play with things,
    /// pick items up and drop them, and go through doors when the actor can open them. With
    /// DoTimer it ends after a while.
    /// </summary>
    public class WanderBehavior : ActorBehavior
    {
        private float wanderSeconds;
        private float pauseSeconds;

        /// <summary>
        /// Gets or sets whether the actor says lines from its SayTextBucket while wandering.
        /// </summary>
        public bool DoSpeech { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the wander ends after a while.
        /// </summary>
        public bool DoTimer { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the actor walks up to things in the room and interacts with them.
        /// </summary>
        public bool MessWithStuff { get; set; }

        /// <summary>
        /// Gets or sets whether the actor picks up items it may carry and drops them later.
        /// </summary>
        public bool PickStuffUp { get; set; }

        /// <summary>
        /// Starts wandering on top of the actor's behaviours.
        /// </summary>
        public void StartWander()
        {
            wanderSeconds = 10 + PixGame.Random.Next() * 20;
            pauseSeconds = 0;
            Actor.PushBehavior(this);
        }

        public override void Update(float secondsElapsed)
        {
            wanderSeconds -= secondsElapsed;
            if (DoTimer && wanderSeconds <= 0)
            {
                Finish();
                return;
            }
            pauseSeconds -= secondsElapsed;
            if (Actor.IsGoingToX || pauseSeconds > 0)
            {
                return;
            }
            pauseSeconds = 1 + PixGame.Random.Next() * 3;
            if (DoSpeech && Actor.SayTextBucket != null && Actor.CanSpeak() && PixGame.Random.Next() < 0.3f)
            {
                Actor.SayText(Actor.SayTextBucket.Choose());
            }
            float pick = PixGame.Random.Next();
            if (PickStuffUp && pick < 0.25f)
            {
                if (Actor.Item != null)
                {
                    DropItem();
                    return;
                }
                InventoryItem item = Choose<InventoryItem>(i => i.NPCCanPickup && i.Container == null);
                if (item != null)
                {
                    Actor.GoToX(item.MidX, () => PickUp(item));
                    return;
                }
            }
            if (MessWithStuff && pick < 0.5f)
            {
                InteractableEntity thing = Choose<InteractableEntity>(e => !(e is Door) && e.ActionString != null);
                if (thing != null)
                {
                    Actor.GoToX(thing.MidX, () => thing.Interact(Actor));
                    return;
                }
            }
            if (Actor.CanOpenDoors && pick < 0.6f)
            {
                List<Door> doors = Actor.Room.Doors.FindAll(d => !(d is Window));
                if (doors.Count > 0)
                {
                    GoThrough(doors[PixGame.Random.Next(doors.Count)]);
                    return;
                }
            }
            float left = Actor.StartMoveX;
            float right = Actor.EndMoveX - Actor.Width;
            Actor.GoToX(left + PixGame.Random.Next() * (right - left) + Actor.Width / 2);
        }

        /// <summary>
        /// Picks one object of the actor's room at random among those that match.
        /// </summary>
        private T Choose<T>(System.Predicate<T> match) where T : RoomObject
        {
            List<T> found = new List<T>();
            foreach (Pix2DLocatableObject obj in Actor.Scene.Objects)
            {
                T roomObject = obj as T;
                if (roomObject != null && roomObject != Actor && roomObject.Room == Actor.Room && match(roomObject))
                {
                    found.Add(roomObject);
                }
            }
            return found.Count > 0 ? found[PixGame.Random.Next(found.Count)] : null;
        }

        /// <summary>
        /// Takes the item walked to, unless the hand is full or it no longer lies in the actor's
        /// room: taken from the room, it keeps its Room but leaves the scene.
        /// </summary>
        private void PickUp(InventoryItem item)
        {
            if (Actor.Item != null || item.Room != Actor.Room || !Actor.Scene.Objects.Contains(item))
            {
                return;
            }
            Actor.Item = item.Pickup(Actor, true);
            if (Actor.Item != null && Actor.ItemPickupTextTemplate != null)
            {
                Actor.SayText(FillTemplate(Actor.ItemPickupTextTemplate, Actor.Item));
            }
        }

        private void DropItem()
        {
            InventoryItem item = Actor.Item;
            if (item.Drop(Actor, false))
            {
                Actor.Item = null;
                if (Actor.ItemDropTextTemplate != null)
                {
                    Actor.SayText(FillTemplate(Actor.ItemDropTextTemplate, item));
                }
            }
        }

        /// <summary>
        /// Fills #a#, #this#, #This#, #is# and #item# for the item, minding plural names.
        /// </summary>
        private static string FillTemplate(string template, InventoryItem item)
        {
            bool plural = item.IsNamePlural;
            string name = item.ShortName;
            string article = plural ? "some" : "AEIOUaeiou".IndexOf(name[0]) >= 0 ? "an" : "a";
            return template.Replace("#a#", article)
                .Replace("#this#", plural ? "these" : "this")
                .Replace("#This#", plural ? "These" : "This")
                .Replace("#is#", plural ? "are" : "is")
                .Replace("#item#", name);
        }
    }
}
