namespace PixelEngine
{
    /// <summary>
    /// Places its visible children in a row from the left, each as wide as it asks for and as high
    /// as the stack; a child's vertical alignment places it within that height.
    /// </summary>
    public class HorizontalStack : Dock
    {
        public HorizontalStack()
        {
            HorizontalAlignment = EHorizontalAlignment.Left;
            VerticalAlignment = EVerticalAlignment.Top;
        }

        protected override void MeasureContents(out float width, out float height)
        {
            width = height = 0;
            foreach (UIElement child in Children)
            {
                child.GetSize(out float childWidth, out float childHeight);
                width += childWidth;
                height = System.Math.Max(height, childHeight);
            }
        }

        protected override void LayoutContents()
        {
            UILayout slot = ContentLayout;
            foreach (UIElement child in Children)
            {
                child.GetSize(out slot.Width, out _);
                child.SetLayout(slot, this);
                slot.Offset.X += slot.Width;
            }
        }
    }
}
