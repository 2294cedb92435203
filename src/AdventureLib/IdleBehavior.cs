using System.Collections.Generic;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Runs while a behaving actor has nothing else to do and starts one of its IdleActions.
    /// </summary>
    public class IdleBehavior : ActorBehavior
    {
        /// <summary>
        /// Gets or sets the actions to choose from.
        /// </summary>
        public List<IdleAction> IdleActions { get; set; }

        public override void Update(float secondsElapsed)
        {
            int totalWeight = 0;
            foreach (IdleAction action in IdleActions)
            {
                action.SecondsSinceRun += secondsElapsed;
                if (action.SecondsSinceRun >= action.SecondsBetween)
                {
                    totalWeight += action.IdleChanceWeight;
                }
            }
            if (totalWeight == 0)
            {
                return;
            }
            int pick = PixGame.Random.Next(totalWeight);
            foreach (IdleAction action in IdleActions)
            {
                if (action.SecondsSinceRun >= action.SecondsBetween)
                {
                    if (pick < action.IdleChanceWeight)
                    {
                        action.SecondsSinceRun = 0;
                        action.Action();
                        return;
                    }
                    pick -= action.IdleChanceWeight;
                }
            }
        }
    }
}
