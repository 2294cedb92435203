/*
 * Sets up the neighbor who gives out treats, whose look and idle speech depend on saved story
 * flags. Once DogCatChase is saved he uses the no-cape image. Until ReturnedPickles is also saved,
 * he wanders calling for Mr. Pickles. StartWander restarts that wandering from a standing pose.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class Peabody : TreatGiver
    {
        public Peabody()
        {
            Name = "Mr. Peabody";
            Animation = new PixAnimation(
                PixSaveState.HasKey("DogCatChase") ? "PeabodyNoCape" : "PeabodyVampire");
            Animation.AddSequence("Stand", new int[] { 0, 0 }, 0, false);
            Animation.AddSequence("GiveCandyLeft", new int[] { 0, 2 }, 1, true);
            Animation.AddSequenceMirrorX("GiveCandyRight", "GiveCandyLeft");
            Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 1, true);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            Animation.AddSequence("Oowoo", new int[] {3,0}, .5f, false);

            CostumeTextTemplate1 = "Vat an interesting costume.\nA #costume#?";
            CostumeTextTemplate2 = "And vat are you?\nA #costume#! Ha! Ha!";
            Depth = .296f;
            CanOpenDoors = false;

            LookAtString = "Mr. Peabody always goes\nall out for Halloween.";

            // Both flags are read only when this constructor runs, and it does not check them
            // again later. The image and the calling lines stay as chosen for this instance.
            if (PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles"))
            {
                SayTextBucket =new RandomBucket<string>()
                    .Add("Mr. Pickles, where are you?!")
                    .Add("I must find Mr. Pickles!")
                    .Add("Mr. Pickles, you are\nmy only friend!")
                    .Add("Please come back,\nMr. Pickles!");
            }

            // Wander is set to walk and talk only: he does not mess with or pick up objects,
            // speech is on and the timer is off.
            AddBehavior("Wander", new WanderBehavior());
            ((WanderBehavior)GetBehavior("Wander")).MessWithStuff = false;
            ((WanderBehavior)GetBehavior("Wander")).PickStuffUp = false;
            ((WanderBehavior)GetBehavior("Wander")).DoSpeech = true;
            ((WanderBehavior)GetBehavior("Wander")).DoTimer = false;
        }

        public void StartWander()
        {
            // He stands and clears his behaviors before Wander starts, the same steps as
            // Brother.StartWander but without enabling doors.
            Animation.PlaySequence("Stand");
            ClearBehaviors();
            ((WanderBehavior)GetBehavior("Wander")).StartWander();
        }
    }
}
