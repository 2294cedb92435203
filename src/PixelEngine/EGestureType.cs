namespace PixelEngine
{
    /// <summary>
    /// The kind of pointer gesture the UI receives.
    /// </summary>
    public enum EGestureType
    {
        Tap
    }
}
