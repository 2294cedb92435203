namespace PixelEngine.UI
{
    /// <summary>
    /// The layout pass's placement of an element along one axis of the space its parent gives it:
    /// padding keeps the element away from both ends, the alignment decides where it sits.
    /// </summary>
    public static class UIAlignment
    {
        /// <summary>
        /// Places an element horizontally. size includes the padding on both sides; position and
        /// length are those of the element without its padding.
        /// </summary>
        public static void Place(EHorizontalAlignment alignment, float start, float space, float size, float padding, out float position, out float length)
        {
            Place(alignment == EHorizontalAlignment.Stretch, alignment == EHorizontalAlignment.Right ? 1 : alignment == EHorizontalAlignment.Center ? 0.5f : 0,
                start, space, size, padding, out position, out length);
        }

        /// <summary>
        /// Places an element vertically, as the horizontal Place does.
        /// </summary>
        public static void Place(EVerticalAlignment alignment, float start, float space, float size, float padding, out float position, out float length)
        {
            Place(alignment == EVerticalAlignment.Stretch, alignment == EVerticalAlignment.Bottom ? 1 : alignment == EVerticalAlignment.Center ? 0.5f : 0,
                start, space, size, padding, out position, out length);
        }

        /// <summary>
        /// A stretched element fills the space inside its padding. Otherwise it keeps its size and
        /// the space left over goes before it by the fraction: 0 left/top, 0.5 centre, 1 right/bottom.
        /// Left and Absolute both sit at the start, one padding in.
        /// </summary>
        private static void Place(bool stretch, float fraction, float start, float space, float size, float padding, out float position, out float length)
        {
            if (stretch)
            {
                position = start + padding;
                length = space - padding * 2;
            }
            else
            {
                position = start + padding + (space - size) * fraction;
                length = size - padding * 2;
            }
        }
    }
}
