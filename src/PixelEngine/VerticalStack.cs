namespace PixelEngine
{
    /// <summary>
    /// Places its visible children in a column from the top, each as high as it asks for and as
    /// wide as the stack; a child's horizontal alignment places it within that width.
    /// </summary>
    public class VerticalStack : Dock
    {
        public VerticalStack()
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
                width = System.Math.Max(width, childWidth);
                height += childHeight;
            }
        }

        protected override void LayoutContents()
        {
            UILayout slot = ContentLayout;
            foreach (UIElement child in Children)
            {
                child.GetSize(out _, out slot.Height);
                child.SetLayout(slot, this);
                slot.Offset.Y += slot.Height;
            }
        }
    }
}
