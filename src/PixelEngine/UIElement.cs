using Microsoft.Xna.Framework;
using PixelEngine.UI;

namespace PixelEngine
{
    /// <summary>
    /// The base of the UI elements. The layout pass measures an element (its Width and Height when
    /// set, else its contents, plus its padding on both sides), then places it within the space
    /// its parent gives it by its alignment and padding. Drawing is in screen pixels.
    /// </summary>
    public class UIElement
    {
        private bool visible = true;

        /// <summary>
        /// Space kept free to the left and right of the element.
        /// </summary>
        protected float horizontalPadding;

        /// <summary>
        /// Gets or sets how the element sits across the space its parent gives it.
        /// </summary>
        public EHorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or sets how the element sits down the space its parent gives it.
        /// </summary>
        public EVerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Gets or sets the space kept free to the left and right of the element.
        /// </summary>
        public float HorizontalPadding { get => horizontalPadding; set => horizontalPadding = value; }

        /// <summary>
        /// Gets or sets the space kept free above and below the element.
        /// </summary>
        public float VerticalPadding { get; set; }

        /// <summary>
        /// Gets or sets a fixed width; 0 takes the width of the contents.
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// Gets or sets a fixed height; 0 takes the height of the contents.
        /// </summary>
        public float Height { get; set; }

        /// <summary>
        /// Gets or sets the colour that fills the element behind its contents.
        /// </summary>
        public PixColor BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets whether the element is drawn, takes space, and gets input. A change calls
        /// VisibilityChanged.
        /// </summary>
        public bool Visible
        {
            get => visible;
            set
            {
                if (visible != value)
                {
                    visible = value;
                    VisibilityChanged();
                }
            }
        }

        /// <summary>
        /// Gets where the last layout pass put the element, without its padding.
        /// </summary>
        public UILayout Layout { get; private set; }

        /// <summary>
        /// Gets the part of the element that holds its contents.
        /// </summary>
        public virtual UILayout ContentLayout => Layout;

        /// <summary>
        /// The UI the element is drawn through.
        /// </summary>
        protected static PixUI UserInterface => PixGame.Instance.UserInterface;

        /// <summary>
        /// Called when Visible changes.
        /// </summary>
        public virtual void VisibilityChanged()
        {
        }

        /// <summary>
        /// Reacts to this frame's input; called on visible elements every frame.
        /// </summary>
        public virtual void HandleInput(PixInputManager inputManager)
        {
        }

        /// <summary>
        /// Reacts to a gesture on the element. Returns true when it was used.
        /// </summary>
        public virtual bool HandleGesture(PixGesture gesture)
        {
            return false;
        }

        /// <summary>
        /// Gets the size the element asks for, padding included; 0 when hidden.
        /// </summary>
        public void GetSize(out float width, out float height)
        {
            width = height = 0;
            if (!Visible)
            {
                return;
            }
            MeasureContents(out width, out height);
            width = (Width > 0 ? Width : width) + HorizontalPadding * 2;
            height = (Height > 0 ? Height : height) + VerticalPadding * 2;
        }

        /// <summary>
        /// Places the element within space, given by its parent, by its alignment and padding, then
        /// lays out its contents.
        /// </summary>
        public void SetLayout(UILayout space, UIElement parent)
        {
            GetSize(out float width, out float height);
            UIAlignment.Place(HorizontalAlignment, space.Offset.X, space.Width, width, HorizontalPadding, out float x, out width);
            UIAlignment.Place(VerticalAlignment, space.Offset.Y, space.Height, height, VerticalPadding, out float y, out height);
            Layout = new UILayout(new Vector2(x, y), width, height);
            LayoutContents();
        }

        /// <summary>
        /// Draws the background and the contents when visible.
        /// </summary>
        public void Draw()
        {
            if (!Visible)
            {
                return;
            }
            if (BackgroundColor.A > 0)
            {
                Rectangle rectangle = Layout.ToRectangle();
                UserInterface.GraphicsContext.DrawRectangle(ref rectangle, UserInterface.NextDepth(), BackgroundColor);
            }
            DrawContents();
        }

        /// <summary>
        /// Gets the size of the contents, without padding.
        /// </summary>
        protected virtual void MeasureContents(out float width, out float height)
        {
            width = height = 0;
        }

        /// <summary>
        /// Places the contents within ContentLayout.
        /// </summary>
        protected virtual void LayoutContents()
        {
        }

        /// <summary>
        /// Draws the contents.
        /// </summary>
        protected virtual void DrawContents()
        {
        }
    }
}
