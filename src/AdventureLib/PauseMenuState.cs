using System.Collections.Generic;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// The pause menu, pushed over the game: resume, how to play, the game's own items, about and
    /// quit. The UI under it is hidden while it is up, so only the menu takes input.
    /// </summary>
    public class PauseMenuState : PixGameState
    {
        private List<GameMenuItem> extraItems;
        private bool showAbout;
        private bool showQuit;
        private Dock menuDock;
        private GameMenu menu;
        private List<UIElement> hiddenElements = new List<UIElement>();

        /// <summary>
        /// Gets or sets the text that opens How to Play, before the controls; null leaves the item
        /// out.
        /// </summary>
        public string HowToPlayIntroText { get; set; }

        /// <summary>
        /// Initialize the menu with the game's own items (or null) put after How to Play, and
        /// whether it offers About and Quit.
        /// </summary>
        public PauseMenuState(List<GameMenuItem> extraItems, bool showAbout, bool showQuit)
        {
            this.extraItems = extraItems;
            this.showAbout = showAbout;
            this.showQuit = showQuit;
        }

        /// <summary>
        /// Hides the UI under the menu and shows the menu.
        /// </summary>
        public override void Start()
        {
            List<GameMenuItem> items = new List<GameMenuItem>();
            items.Add(new GameMenuItem() { Name = "Resume", ExitOnSelect = true });
            if (HowToPlayIntroText != null)
            {
                items.Add(new GameMenuItem() { Name = "How to Play", SelectAction = () => ShowText(HowToPlayIntroText + "\n\n" + GetControlsText()) });
            }
            if (extraItems != null)
            {
                items.AddRange(extraItems);
            }
            if (showAbout)
            {
                items.Add(new GameMenuItem() { Name = "About", SelectAction = () => ShowText(AboutDialog.GameNameAndVersion) });
            }
            if (showQuit)
            {
                items.Add(new GameMenuItem() { Name = "Quit", SelectAction = PixGame.Instance.Exit });
            }
            menu = new GameMenu(items.ToArray(), Resume);
            menuDock = new Dock() { BackgroundColor = new PixColor(0, 0, 0, 0.6f) };
            menuDock.Children.Add(menu);

            PixUI ui = PixGame.Instance.UserInterface;
            hiddenElements.Clear();
            foreach (UIElement element in ui.Root.Children)
            {
                if (element.Visible)
                {
                    hiddenElements.Add(element);
                    element.Visible = false;
                }
            }
            ui.Root.Children.Add(menuDock);
            ui.NeedLayoutUpdate = true;
        }

        /// <summary>
        /// Takes the menu away and shows the UI it hid.
        /// </summary>
        public override void Stop()
        {
            PixUI ui = PixGame.Instance.UserInterface;
            ui.Root.Children.Remove(menuDock);
            foreach (UIElement element in hiddenElements)
            {
                element.Visible = true;
            }
            ui.NeedLayoutUpdate = true;
        }

        /// <summary>
        /// The Pause input closes the menu it opened.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            if (PixGame.InputManager.WasPressed("Pause"))
            {
                Resume();
            }
        }

        /// <summary>
        /// Leaves the menu and lets the game run again, also when a popup had paused it; the input
        /// that chose it reaches nothing else.
        /// </summary>
        private void Resume()
        {
            PixGame.Instance.PopGameState();
            PixGame.Instance.ResumeGame();
            PixGame.InputManager.ClearPressed();
        }

        /// <summary>
        /// Shows a text in place of the menu until ContinueOrBack.
        /// </summary>
        private void ShowText(string text)
        {
            VerticalStack panel = new VerticalStack()
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalAlignment = EVerticalAlignment.Center,
                BackgroundColor = new PixColor(0, 0, 0, 0.85f)
            };
            panel.Children.Add(new TextBlock(text)
            {
                HorizontalPadding = PixUI.DefaultScale * 4,
                VerticalPadding = PixUI.DefaultScale * 4
            });
            panel.Children.Add(new DialogInputStack(new HorizontalStack(), true, new DialogInput() { Text = "Back", ButtonName = "ContinueOrBack", CloseOnInput = true })
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalPadding = PixUI.DefaultScale * 2,
                CloseAction = () =>
                {
                    menuDock.Children.Remove(panel);
                    menu.Visible = true;
                    PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
                }
            });
            menu.Visible = false;
            menuDock.Children.Add(panel);
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }

        /// <summary>
        /// The controls, for the gamepad when it is the main input, else for keyboard and mouse.
        /// </summary>
        private static string GetControlsText()
        {
            if (PixGame.InputManager.UseControllerAsPrimaryInput())
            {
                return "Walk: Left Stick or D-Pad\nInteract: A\nItem: X\nMenu: Start";
            }
            return "Walk: Left/Right, A/D or click\nInteract: E or Space\nItem: Q\nMenu: Escape";
        }
    }
}
