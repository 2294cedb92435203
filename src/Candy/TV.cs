/*
 * Models a TV that flickers and plays randomly chosen background sounds. The constructor fills a
 * RandomBucket of TVSound clips and sets TV.Instance to the TV built most recently. AddedToGame
 * starts the "Play" animation and a first clip. Each Update counts SoundPlaySeconds down, switches
 * to a different clip when it goes below zero, and copies the entity's Volume onto the playing
 * sound. RemovedFromGame stops the sound. LightLevel turns the animation frame on display into a
 * brightness value.
 */
using System;
using PixelEngine;
using Microsoft.Xna.Framework;
using AdventureLib;

namespace Candy
{
    /// <summary>
    /// Describes one TV clip. Length is the seconds of one pass, and the play time is Length times
    /// (PlayIterationsBase plus PixGame.Random.Next(PlayIterationsRandom)).
    /// </summary>
    public class TVSound
    {
        public string SoundName { get; set; }
        public float Length { get; set; }
        
        /// <summary>
        /// Worked example: TVTension plays 5.4 × (2 + extra) seconds, where the extra comes from
        /// PixGame.Random.Next(2).
        /// </summary>
        public int PlayIterationsBase { get; set; }
        public int PlayIterationsRandom { get; set; }

        /// <summary>
        /// Lines that go with this clip.
        /// </summary>
        public RandomBucket<string> CommentBucket { get; set; }
    }

    public class TV : InteractableEntity
    {
        /// <summary>
        /// Set in the constructor, so it points to the TV constructed most recently.
        /// </summary>
        public static TV Instance { get; private set; }


        private RandomBucket<TVSound> soundBucket;
        public TVSound TVSound { get; private set; }
        

        /// <summary>
        /// Seconds left before Update switches clips. It is set in PlayNewSound and counted down
        /// each frame.
        /// </summary>
        public float SoundPlaySeconds { get; private set; }
        /// <summary>
        /// Handle returned by StartSound. It is stopped and set to null before each replacement and
        /// on removal, and Update only touches it when it is not null.
        /// </summary>
        private PixSoundInstance tvSoundInstance;

        /// <summary>
        /// Looks up the frame index at the current position of the current sequence. Frame 1 gives
        /// 0.5, frame 2 gives 1.0, and anything else gives 0, including the single frame 0 of
        /// "Off".
        /// </summary>
        public float LightLevel
        {
            get
            {
                switch (this.Animation.CurrentSequence.Frames[this.Animation.CurrentFrame])
                {
                    case 1:
                        return 0.5f;
                    case 2:
                        return 1.0f;
                    default:
                        return 0;
                }
            }
        }

        public TV()
        {
            this.soundBucket = new RandomBucket<TVSound>()
                .Add(new TVSound()
                 {
                     SoundName = "TVPhoneRinging",
                     Length = 5.383f,
                     PlayIterationsBase = 3,
                     PlayIterationsRandom = 2,
                     CommentBucket = new RandomBucket<string>()
                        .Add("Don't answer the phone!")
                        .Add("It's a trap!")
                        .Add("Oh, no!")
                        .Add("I can't watch!")
                 }, 2)
                .Add(new TVSound()
                 {
                     SoundName = "TVRunBreathe",
                     Length = 7,
                     PlayIterationsBase = 3,
                     PlayIterationsRandom = 2,
                     CommentBucket = new RandomBucket<string>()
                        .Add("Run faster!")
                        .Add("Don't split up!")
                        .Add("Oh, no!")
                        .Add("I can't watch!")
                 }, 2)
                .Add(new TVSound()
                 {
                     SoundName = "TVTension",
                     Length = 5.4f,
                     PlayIterationsBase = 2,
                     PlayIterationsRandom = 2,
                     CommentBucket = new RandomBucket<string>()
                        .Add("No!")
                        .Add("He's right behind you!")
                        .Add("Don't do that!")
                        .Add("I can't watch!")
                 }, 2)
                .Add(new TVSound()
                 {
                     SoundName = "TVNews",
                     Length = 11.272f,
                     PlayIterationsBase = 1,
                     PlayIterationsRandom = 0,
                     CommentBucket = new RandomBucket<string>()
                        .Add("They always pause\nduring a good part!")
                        .Add("Breaking news: \nI want to watch TV!")
                 })
                .Add(new TVSound()
                 {
                     SoundName = "TVAd",
                     Length = 9.56f,
                     PlayIterationsBase = 1,
                     PlayIterationsRandom = 0,
                     CommentBucket = new RandomBucket<string>()
                        .Add("Stupid commericials!")
                        .Add("They always pause\nduring a good part!")
                 });
                
            TV.Instance = this;
            this.Animation = new PixAnimation(PixGame.Instance.GetImage("TV"));
            // The frame values here, 0 to 2, are what LightLevel reads, so stepping through this
            // list makes the light flicker while the sequence loops.
            this.Animation.AddSequence("Play", new int[] { 0, 2, 1, 2, 1, 2, 0, 1, 2, 2, 1, 0, 0, 2, 2, 2, 1, 0, 0, 1, 1 }, 3, true);
            this.Animation.AddSequence("Off", new int[] { 0 }, 0, false);
            this.Name = "TV";
            LookAtString = "Mom's watching\n\"Huey's House of Horrors\".";

            this.VerticalVolumeDecayFactor = this.HorizontalVolumeDecayFactor = 10f;
        }
        
        /// <summary>
        /// Starting the animation and the first clip here, rather than in the constructor, ties
        /// them to the TV being in the game.
        /// </summary>
        public override void AddedToGame()
        {
            base.AddedToGame();
            this.Animation.PlaySequence("Play");
            PlayNewSound();
        }

        /// <summary>
        /// Stops the clip so that it does not keep playing after the TV leaves the game.
        /// </summary>
        public override void RemovedFromGame()
        {
            base.RemovedFromGame();
            if (tvSoundInstance != null)
            {
                tvSoundInstance.Stop();
                tvSoundInstance = null;
            }
        }

        /// <summary>
        /// Remembers the current clip's name, stops its sound, then draws from the bucket until it
        /// gets a different name, so the same clip never plays twice in a row. That loop needs the
        /// bucket to hold at least two names; it holds five.
        /// </summary>
        public void PlayNewSound()
        {
            string lastSound = null;
            if (TVSound != null)
            {
                lastSound = TVSound.SoundName;
            }
            if (tvSoundInstance != null)
            {
                tvSoundInstance.Stop();
                tvSoundInstance = null;
            }

            do
            {
                TVSound = this.soundBucket.Choose();
                
            } while (TVSound.SoundName == lastSound);

            tvSoundInstance = PixGame.Instance.StartSound(TVSound.SoundName, true);
            // Starts silent, and the next Update applies the entity's Volume.
            tvSoundInstance.SetVolume(0);
            SoundPlaySeconds = TVSound.Length * (TVSound.PlayIterationsBase + PixGame.Random.Next(TVSound.PlayIterationsRandom));

        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            // When the count passes zero the overshoot is not carried over, because PlayNewSound
            // sets a fresh full duration.
            SoundPlaySeconds -= secondsElapsed;
            if (SoundPlaySeconds < 0)
            {
                PlayNewSound();
            }
            if (tvSoundInstance != null)
            {
                tvSoundInstance.SetVolume(this.Volume);
            }
            
        }
    }
}
