/*
 * Sets up the game: picks the pixel scale, loads images, fonts, sounds and music, registers the
 * game states and the shared water particle type, then enters the first state. PixelScale is set
 * in the constructor before LoadContent runs, because the particle settings and Brother's speeds
 * are scaled by it. LoadContent ends by entering either the logo state, which is given "InGame" as
 * its next state, or InGame directly. The sign-out hook returns to InGame, and the exit hook saves
 * progress.
 */
using System;
using System.Collections.Generic;
using AdventureLib;
using PixelEngine;
using System.IO;

namespace Candy
{
    public class CandyGame : AdventureGame
    {
        Dictionary<int, PixFont> loadedFonts = new Dictionary<int, PixFont>();

        public CandyGame(int screenWidth, int screenHeight) : base(screenWidth, screenHeight)
        {
            // Scale is 3 for the N3DS store type and 8 for every other store type. Every size
            // multiplied by PixelScale follows from this choice.
            PixGame.PixelScale = AppStore.StoreType == EAppStore.N3DS ? 3 : 8;

            AboutDialog.GameNameAndVersion = "Candy, Please! v1.7\nCopyright 2014-2022 Alex Sample";
        }

        public override void LoadContent()
        {
            base.LoadContent();
            DefaultFontPath = "Fonts";
            DefaultImagePath = "Textures";
            DefaultSoundPath = "Audio";
            
            // The manifest path is built from the Textures folder assigned just above, so those
            // assignments must stay before this line. The as-cast yields null if the deserialized
            // object is not an ImageManifest.
            ImageManifest manifest = DeserializeXml(Path.Combine(DefaultImagePath, "ImageManifest.xml"),
                typeof(ImageManifest)) as ImageManifest;
            LoadImageManifest(manifest);

            // These GetImage and GetFont lookups run only after the manifest has been loaded.
            SingleWhitePixelImage = GetImage("SingleWhitePixel");
            DefaultFont = GetFont("04b25-3");

            // Sounds are registered by name, and those names are the keys used when the sounds are
            // played.
            AddSound("Step");
            AddSound("OpenDoor");
            AddSound("Click");
            AddSound("ButtonClick");
            AddSound("Ladder");
            AddSound("DefaultItem");
            AddSound("Static");
            AddSound("GlassBreak");
            AddSound("RemoteCar");
            AddSound("TVAd");
            AddSound("TVPhoneRinging");
            AddSound("TVRunBreathe");
            AddSound("TVNews");
            AddSound("TVTension");
            AddSound("MenuSelect");
            AddSound("MenuMove");
            AddSound("MenuBack");
            AddSound("Thump");
            AddSound("Faucet");
            AddSound("GarageDoor");
            AddSound("Crow");
            AddSound("Doorbell");
            AddSound("PumpkinCut");
            AddSound("Monster");
            AddSound("DogBark");

            AddMusic("CandyPlease");

            ConfigureInput();

            AddGameState("BrarafenLogo", new BrarafenLogoState("InGame", PixGame.PixelScale));
            AddGameState("InGame", new InGame());
            PauseMenuState pauseState = new PauseMenuState(null, true, true);
            pauseState.HowToPlayIntroText =
                "It is Halloween. Time to make some costumes\nand get some candy!";
            AddGameState("PauseMenu", pauseState);

            // Water settings are in scaled pixels: at PixelScale 8 the initial DY is -40, the
            // velocity randomness is 8 and the gravity is 720. BaseY is only a starting value,
            // because Brother.DoSquirt overwrites it with the room floor before every emit.
            Brother.Water = new WaterParticle()
            {
                Duration = 1f,
                DurationRand = 0.3f,
                DX = 0f,
                DY = -PixGame.PixelScale * 5,
                VelocityRand = PixGame.PixelScale * 1f,
                Gravity = 90 * PixGame.PixelScale,
                BaseY = Room.RoomHeight - PixGame.PixelScale * 3,
                YRestitution = 0,
                XRestitution = 0,
                Fade = false
            };

            // Registered under "Water", the key DoSquirt emits by. This uses InGame.Instance after
            // the InGame state has been constructed above.
            InGame.Instance.PixelParticleSystem.AddParticleType("Water", Brother.Water);

            if (ShowLogo)
                SetGameState("BrarafenLogo");
            else
                SetGameState("InGame");
        }

        private int AddScaledFont(string name, float sizeMultiplier)
        {
            int scale = (int)Math.Floor(PixGame.PixelScale * sizeMultiplier);
            if (loadedFonts.ContainsKey(scale))
            {
                AddFont(name, loadedFonts[scale]);
                return scale;
            }
            PixFont font = AddFont(name, GetImage("04b25-" + scale.ToString()));
            font.Spacing = -scale;
            font.LineSpacing *= -.1f;
            loadedFonts[scale] = font;
            return scale;
        }

        public override void UserSigningOut()
        {
            base.UserSigningOut();

            PixGame.Instance.PopAllGameStates();
            // PlayedIntro is cleared before InGame is re-entered, so the next session is treated
            // as not having seen the intro.
            InGame.Instance.PlayedIntro = false;
            PixGame.Instance.SetGameState("InGame");
        }

        public override void Exit()
        {
            // Progress is saved before the base exit runs.
            PixSaveState.Save();
            base.Exit();
        }

        public override void Exiting()
        {
            base.Exiting();
        }

        public override void LostControl()
        {
            base.LostControl();
        }
    }
}
