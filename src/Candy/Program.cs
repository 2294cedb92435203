namespace Candy
{
    /// <summary>
    /// Starts the game in a 1280x720 window: 160x90 art pixels at PixelScale 8.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            new CandyGame(1280, 720).Run();
        }
    }
}
