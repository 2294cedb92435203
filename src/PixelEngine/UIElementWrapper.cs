namespace PixelEngine
{
    /// <summary>
    /// An element around one child: it takes the child's size and passes on layout, drawing, input
    /// and gestures.
    /// </summary>
    public class UIElementWrapper : UIElement
    {
        /// <summary>
        /// Gets or sets the wrapped element.
        /// </summary>
        public UIElement Child { get; set; }

        public override void HandleInput(PixInputManager inputManager)
        {
            if (Child != null && Child.Visible)
            {
                Child.HandleInput(inputManager);
            }
        }

        public override bool HandleGesture(PixGesture gesture)
        {
            return Child != null && Child.Visible && Child.Layout.Contains(gesture.Position) && Child.HandleGesture(gesture);
        }

        protected override void MeasureContents(out float width, out float height)
        {
            width = height = 0;
            Child?.GetSize(out width, out height);
        }

        protected override void LayoutContents()
        {
            Child?.SetLayout(ContentLayout, this);
        }

        protected override void DrawContents()
        {
            Child?.Draw();
        }
    }
}
