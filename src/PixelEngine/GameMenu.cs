using System;

namespace PixelEngine
{
    /// <summary>
    /// A centred list of entries with one selected. MenuUp and MenuDown move the selection (wrapping
    /// round), a click of Interact or Continue or a tap chooses an entry, MenuBack closes the menu.
    /// Closing runs the closing callback.
    /// </summary>
    public class GameMenu : VerticalStack
    {
        private GameMenuItem[] items;
        private Action onClose;
        private int selected;
        private bool choosing;

        public GameMenu(GameMenuItem[] items, Action onClose)
        {
            this.items = items;
            this.onClose = onClose;
            HorizontalAlignment = EHorizontalAlignment.Center;
            VerticalAlignment = EVerticalAlignment.Center;
            foreach (GameMenuItem item in items)
            {
                Children.Add(new TextBlock(item.Name)
                {
                    HorizontalAlignment = EHorizontalAlignment.Stretch,
                    HorizontalPadding = PixUI.DefaultScale,
                    VerticalPadding = PixUI.DefaultScale
                });
            }
            Select(0);
        }

        public override void HandleInput(PixInputManager inputManager)
        {
            if (inputManager.WasClicked("MenuUp") || inputManager.WasClicked("MenuDown"))
            {
                Select(PixUtil.Mod(selected + (inputManager.WasClicked("MenuUp") ? -1 : 1), items.Length));
                PixGame.Instance.PlaySound("MenuMove");
            }
            // Only a click pressed while the menu took input chooses, so the release of the key
            // that opened the menu does not.
            if (inputManager.WasPressed("Interact") || inputManager.WasPressed("Continue"))
            {
                choosing = true;
            }
            if (choosing && (inputManager.WasClicked("Interact") || inputManager.WasClicked("Continue")))
            {
                choosing = false;
                Choose();
            }
            else if (inputManager.WasClicked("MenuBack"))
            {
                PixGame.Instance.PlaySound("MenuBack");
                onClose();
            }
        }

        /// <summary>
        /// A tap on an entry selects and chooses it.
        /// </summary>
        public override bool HandleGesture(PixGesture gesture)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (gesture.GestureType == EGestureType.Tap && Children[i].Layout.Contains(gesture.Position))
                {
                    Select(i);
                    Choose();
                    return true;
                }
            }
            return false;
        }

        private void Select(int index)
        {
            Children[selected].BackgroundColor = PixColor.Transparent;
            selected = index;
            Children[selected].BackgroundColor = new PixColor(1, 1, 1, 0.25f);
        }

        /// <summary>
        /// Runs the selected entry's SelectAction; with ExitOnSelect closes the menu, then runs its
        /// AfterExitAction.
        /// </summary>
        private void Choose()
        {
            GameMenuItem item = items[selected];
            PixGame.Instance.PlaySound("MenuSelect");
            item.SelectAction?.Invoke();
            if (item.ExitOnSelect)
            {
                onClose();
                item.AfterExitAction?.Invoke();
            }
        }
    }
}
