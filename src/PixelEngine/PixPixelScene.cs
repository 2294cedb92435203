namespace PixelEngine
{
    /// <summary>
    /// A 2D scene of pixel art. Its backdrops scroll by their parallax as the camera moves.
    /// </summary>
    public class PixPixelScene : PixScene2D
    {
    }
}
