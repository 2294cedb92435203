namespace PixelEngine
{
    /// <summary>
    /// A value that can be blended toward another value of the same type.
    /// </summary>
    public interface ILerpable<T>
    {
        /// <summary>
        /// Returns the value lerp of the way from this one to end (0 gives this, 1 gives end).
        /// </summary>
        T LerpTo(T end, float lerp);
    }
}
