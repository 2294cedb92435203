using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace PixelEngine
{
    /// <summary>
    /// The game: its screen, images, fonts, sounds, music and game states. A PixGameHost runs it,
    /// calling LoadContent once the graphics device exists and then Update and Draw every frame.
    /// </summary>
    public class PixGame
    {
        private PixGameHost host;
        private Dictionary<string, PixImage> images = new Dictionary<string, PixImage>();
        private Dictionary<string, List<PixAnimationSequence>> animations = new Dictionary<string, List<PixAnimationSequence>>();
        private Dictionary<string, List<PixAnimationCoordinateSet>> coordinateSets = new Dictionary<string, List<PixAnimationCoordinateSet>>();
        private Dictionary<string, PixFont> fonts = new Dictionary<string, PixFont>();
        private Dictionary<string, SoundEffect> sounds = new Dictionary<string, SoundEffect>();
        private Dictionary<string, string> musicPaths = new Dictionary<string, string>();
        private Dictionary<string, PixGameState> gameStates = new Dictionary<string, PixGameState>();
        private List<PixGameState> stateStack = new List<PixGameState>();
        private bool paused;
        private string currentMusic;
        private string nextMusic;
        private bool musicChanging;
        private float musicVolume = 1;
        private float musicFadeOutSeconds;
        private float musicFadeInSeconds;

        /// <summary>
        /// Gets the running game.
        /// </summary>
        public static PixGame Instance { get; private set; }

        /// <summary>
        /// Gets or sets how many screen pixels one art pixel covers.
        /// </summary>
        public static int PixelScale { get; set; } = 1;

        /// <summary>
        /// Gets the game's random number source.
        /// </summary>
        public static PixRandom Random { get; } = new PixRandom();

        /// <summary>
        /// Gets the input manager, which the game updates at the start of every frame.
        /// </summary>
        public static PixInputManager InputManager { get; private set; }

        /// <summary>
        /// Gets whether touch is the only input; never on a desktop.
        /// </summary>
        public static bool IsTouchOnly => false;

        /// <summary>
        /// Gets whether the device has a touch screen; a desktop build takes no touch input.
        /// </summary>
        public static bool SupportsTouch => false;

        /// <summary>
        /// Gets the screen width in pixels.
        /// </summary>
        public int ScreenWidth { get; private set; }

        /// <summary>
        /// Gets the screen height in pixels.
        /// </summary>
        public int ScreenHeight { get; private set; }

        /// <summary>
        /// Gets the part of the screen that UI may use: the whole screen on a desktop.
        /// </summary>
        public Rectangle TitleSafeArea => new Rectangle(0, 0, ScreenWidth, ScreenHeight);

        /// <summary>
        /// Gets the seconds the current frame covers.
        /// </summary>
        public float SecondsElapsed { get; private set; }

        /// <summary>
        /// Gets or sets the colour the screen is cleared to before drawing.
        /// </summary>
        public PixColor BackgroundColor { get; set; } = PixColor.Black;

        /// <summary>
        /// Gets or sets the scene being played; a game state sets it to its scene when it starts.
        /// </summary>
        public PixScene Scene { get; set; }

        /// <summary>
        /// Gets the UI drawn over the game states.
        /// </summary>
        public PixUI UserInterface { get; private set; }

        /// <summary>
        /// Gets the UI of a second screen; null, as a desktop has one screen.
        /// </summary>
        public PixUI SecondaryUI => null;

        /// <summary>
        /// Gets whether this copy is a trial, which holds while the store has not been paid.
        /// </summary>
        public bool IsTrialMode => !AppStore.IsPaid;

        /// <summary>
        /// Gets or sets the image of one white pixel, stretched to draw rectangles.
        /// </summary>
        public PixImage SingleWhitePixelImage { get; set; }

        /// <summary>
        /// Gets or sets the font used where none is named.
        /// </summary>
        public PixFont DefaultFont { get; set; }

        /// <summary>
        /// Gets or sets the font folder, relative to the program's folder.
        /// </summary>
        public string DefaultFontPath { get; set; } = "";

        /// <summary>
        /// Gets or sets the image folder, relative to the program's folder.
        /// </summary>
        public string DefaultImagePath { get; set; } = "";

        /// <summary>
        /// Gets or sets the sound and music folder, relative to the program's folder.
        /// </summary>
        public string DefaultSoundPath { get; set; } = "";

        /// <summary>
        /// Gets the graphics device images are made on.
        /// </summary>
        public GraphicsDevice GraphicsDevice => host.GraphicsDevice;

        /// <summary>
        /// Gets the SpriteBatch everything is drawn through.
        /// </summary>
        public SpriteBatch SpriteBatch => host.SpriteBatch;

        /// <summary>
        /// Creates the game and its window at the given screen size.
        /// </summary>
        public PixGame(int screenWidth, int screenHeight)
        {
            Instance = this;
            ScreenWidth = screenWidth;
            ScreenHeight = screenHeight;
            InputManager = new PixInputManager();
            host = new PixGameHost(this);
        }

        /// <summary>
        /// Runs the game until it exits.
        /// </summary>
        public void Run()
        {
            host.Run();
        }

        /// <summary>
        /// Runs one frame, loading the content first if this is the first one.
        /// </summary>
        public void RunOneFrame()
        {
            host.RunOneFrame();
        }

        /// <summary>
        /// Loads the content once the graphics device exists. Subclasses load theirs after this.
        /// </summary>
        public virtual void LoadContent()
        {
            UserInterface = new PixUI();
        }

        /// <summary>
        /// Ends the game.
        /// </summary>
        public virtual void Exit()
        {
            host.Exit();
        }

        /// <summary>
        /// Called when the game is closing, however it was closed.
        /// </summary>
        public virtual void Exiting()
        {
        }

        /// <summary>
        /// Called when the game window loses the focus.
        /// </summary>
        public virtual void LostControl()
        {
        }

        /// <summary>
        /// Called when the player's user signs out.
        /// </summary>
        public virtual void UserSigningOut()
        {
        }

        /// <summary>
        /// Runs one frame: input, then the UI, then the top game state unless paused, then music.
        /// </summary>
        public void Update(float secondsElapsed)
        {
            SecondsElapsed = secondsElapsed;
            InputManager.Update();
            UserInterface.HandleInput(InputManager);
            if (!paused && stateStack.Count > 0)
            {
                stateStack[stateStack.Count - 1].Update(secondsElapsed);
            }
            UpdateMusic(secondsElapsed);
        }

        /// <summary>
        /// Draws the game states from the bottom one up, then the UI over them.
        /// </summary>
        public void Draw()
        {
            foreach (PixGameState state in stateStack)
            {
                state.Draw();
            }
            UserInterface.Draw();
        }

        /// <summary>
        /// Reads an XML file, relative to the program's folder, into an object of the given type.
        /// </summary>
        public object DeserializeXml(string path, Type type)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, path)))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }

        /// <summary>
        /// Loads every image of a manifest from the image folder and registers it by name with its
        /// animation sequences and coordinate sets.
        /// </summary>
        public void LoadImageManifest(ImageManifest manifest)
        {
            string imagePath = Path.Combine(AppContext.BaseDirectory, DefaultImagePath);
            foreach (ImageManifest.Image image in manifest.Images)
            {
                images[image.Name] = image.Load(imagePath);
                animations[image.Name] = image.Sequences;
                coordinateSets[image.Name] = image.CoordinateSets;
            }
        }

        /// <summary>
        /// Gets a registered image by name.
        /// </summary>
        public PixImage GetImage(string name)
        {
            return images[name];
        }

        /// <summary>
        /// Gets the animation sequences registered with an image, or null.
        /// </summary>
        public List<PixAnimationSequence> GetAnimations(string imageName)
        {
            animations.TryGetValue(imageName, out List<PixAnimationSequence> result);
            return result;
        }

        /// <summary>
        /// Gets the coordinate sets registered with an image, or null.
        /// </summary>
        public List<PixAnimationCoordinateSet> GetAnimationCoordinates(string imageName)
        {
            coordinateSets.TryGetValue(imageName, out List<PixAnimationCoordinateSet> result);
            return result;
        }

        /// <summary>
        /// Registers a font under a name.
        /// </summary>
        public PixFont AddFont(string name, PixFont font)
        {
            fonts[name] = font;
            return font;
        }

        /// <summary>
        /// Makes a font from a font image and registers it under a name.
        /// </summary>
        public PixFont AddFont(string name, PixImage fontImage)
        {
            return AddFont(name, new PixFont(fontImage));
        }

        /// <summary>
        /// Gets a font by name. A name not yet added is made from the image of that name.
        /// </summary>
        public PixFont GetFont(string name)
        {
            if (!fonts.ContainsKey(name))
            {
                AddFont(name, GetImage(name));
            }
            return fonts[name];
        }

        /// <summary>
        /// Adds a game state under a name.
        /// </summary>
        public void AddGameState(string name, PixGameState state)
        {
            gameStates[name] = state;
        }

        /// <summary>
        /// Stops the top game state and starts the named one in its place. Setting the state that
        /// is already on top restarts it.
        /// </summary>
        public void SetGameState(string name)
        {
            if (stateStack.Count > 0)
            {
                stateStack[stateStack.Count - 1].Stop();
                stateStack.RemoveAt(stateStack.Count - 1);
            }
            PushGameState(name);
        }

        /// <summary>
        /// Starts the named game state over the current one, which stays drawn but not updated.
        /// </summary>
        public void PushGameState(string name)
        {
            PixGameState state = gameStates[name];
            stateStack.Add(state);
            state.Start();
        }

        /// <summary>
        /// Stops the top game state, so the one under it runs again.
        /// </summary>
        public void PopGameState()
        {
            PixGameState state = stateStack[stateStack.Count - 1];
            stateStack.RemoveAt(stateStack.Count - 1);
            state.Stop();
        }

        /// <summary>
        /// Stops every game state, from the top one down.
        /// </summary>
        public void PopAllGameStates()
        {
            while (stateStack.Count > 0)
            {
                PopGameState();
            }
        }

        /// <summary>
        /// Stops updating the game states; the UI keeps running.
        /// </summary>
        public void PauseGame()
        {
            paused = true;
        }

        /// <summary>
        /// Updates the game states again.
        /// </summary>
        public void ResumeGame()
        {
            paused = false;
        }

        /// <summary>
        /// Loads DefaultSoundPath/name.wav and registers it as a sound.
        /// </summary>
        public void AddSound(string name)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, DefaultSoundPath, name + ".wav")))
            {
                sounds[name] = SoundEffect.FromStream(stream);
            }
        }

        /// <summary>
        /// Plays a sound once at full volume.
        /// </summary>
        public void PlaySound(string name)
        {
            PlaySound(name, 1);
        }

        /// <summary>
        /// Plays a sound once at a volume from 0 to 1. A name never added plays nothing.
        /// </summary>
        public void PlaySound(string name, float volume)
        {
            if (sounds.TryGetValue(name, out SoundEffect sound))
            {
                sound.Play(volume, 0, 0);
            }
        }

        /// <summary>
        /// Starts a sound, looping or not, and returns it so it can be changed or stopped.
        /// </summary>
        public PixSoundInstance StartSound(string name, bool loop)
        {
            SoundEffectInstance instance = sounds[name].CreateInstance();
            instance.IsLooped = loop;
            instance.Play();
            return new PixSoundInstance(instance);
        }

        /// <summary>
        /// Registers DefaultSoundPath/name.ogg as music.
        /// </summary>
        public void AddMusic(string name)
        {
            musicPaths[name] = Path.Combine(AppContext.BaseDirectory, DefaultSoundPath, name + ".ogg");
        }

        /// <summary>
        /// Switches the looping background music at once; null stops it.
        /// </summary>
        public void PlayBackgroundMusic(string name)
        {
            PlayBackgroundMusic(name, 0, 0);
        }

        /// <summary>
        /// Fades the music out over fadeOutSeconds, then starts the named music (none for null),
        /// fading it in over fadeInSeconds. Asking for the music already playing keeps it.
        /// </summary>
        public void PlayBackgroundMusic(string name, float fadeOutSeconds, float fadeInSeconds)
        {
            if (name == currentMusic && !musicChanging)
            {
                return;
            }
            nextMusic = name;
            musicFadeOutSeconds = fadeOutSeconds;
            musicFadeInSeconds = fadeInSeconds;
            musicChanging = true;
        }

        private void UpdateMusic(float secondsElapsed)
        {
            if (musicChanging)
            {
                if (currentMusic != null && musicVolume > 0 && musicFadeOutSeconds > 0)
                {
                    musicVolume -= secondsElapsed / musicFadeOutSeconds;
                }
                else
                {
                    musicChanging = false;
                    currentMusic = nextMusic;
                    MediaPlayer.Stop();
                    if (currentMusic != null)
                    {
                        musicVolume = musicFadeInSeconds > 0 ? 0 : 1;
                        MediaPlayer.IsRepeating = true;
                        MediaPlayer.Play(Song.FromUri(currentMusic, new Uri(musicPaths[currentMusic])));
                    }
                }
            }
            else if (currentMusic != null && musicVolume < 1)
            {
                musicVolume += secondsElapsed / musicFadeInSeconds;
            }
            if (currentMusic != null)
            {
                MediaPlayer.Volume = MathHelper.Clamp(musicVolume, 0, 1);
            }
        }
    }
}
