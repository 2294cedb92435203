using System;
using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// Holds children that each sit in the whole of the dock by their own alignment, later ones
    /// drawn over earlier ones. A dock stretches over the space its parent gives it.
    /// </summary>
    public class Dock : UIElement
    {
        /// <summary>
        /// Gets the children, in drawing order.
        /// </summary>
        public List<UIElement> Children { get; } = new List<UIElement>();

        public Dock()
        {
            HorizontalAlignment = EHorizontalAlignment.Stretch;
            VerticalAlignment = EVerticalAlignment.Stretch;
        }

        /// <summary>
        /// Passes input to the visible children. Children added or removed meanwhile take effect
        /// from the next frame.
        /// </summary>
        public override void HandleInput(PixInputManager inputManager)
        {
            foreach (UIElement child in Children.ToArray())
            {
                if (child.Visible)
                {
                    child.HandleInput(inputManager);
                }
            }
        }

        /// <summary>
        /// Passes a gesture to the visible children under it, topmost first, until one uses it.
        /// </summary>
        public override bool HandleGesture(PixGesture gesture)
        {
            UIElement[] children = Children.ToArray();
            for (int i = children.Length - 1; i >= 0; i--)
            {
                UIElement child = children[i];
                if (child.Visible && child.Layout.Contains(gesture.Position) && child.HandleGesture(gesture))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void MeasureContents(out float width, out float height)
        {
            width = height = 0;
            foreach (UIElement child in Children)
            {
                child.GetSize(out float childWidth, out float childHeight);
                width = Math.Max(width, childWidth);
                height = Math.Max(height, childHeight);
            }
        }

        protected override void LayoutContents()
        {
            foreach (UIElement child in Children)
            {
                child.SetLayout(ContentLayout, this);
            }
        }

        protected override void DrawContents()
        {
            foreach (UIElement child in Children)
            {
                child.Draw();
            }
        }
    }
}
