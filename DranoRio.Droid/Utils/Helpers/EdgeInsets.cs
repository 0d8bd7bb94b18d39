namespace DranoRio.Droid.Utils.Helpers
{
    /// <summary>
    /// Insets given in dp, in the order top, left, bottom, right, and held in pixels for the
    /// screen density.
    /// </summary>
    public class EdgeInsets
    {
        public EdgeInsets(int top, int left, int bottom, int right, float density)
        {
            Top = ToPixels(top, density);
            Left = ToPixels(left, density);
            Bottom = ToPixels(bottom, density);
            Right = ToPixels(right, density);
        }

        public int Top { get; }
        public int Left { get; }
        public int Bottom { get; }
        public int Right { get; }

        private static int ToPixels(int dp, float density)
        {
            return (int)(dp * density + 0.5f);
        }
    }
}
