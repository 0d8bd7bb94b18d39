// Stands in for Mono.Android's Android.Graphics.Rect: four edges in pixels.
namespace Android.Graphics
{
    public class Rect : Java.Lang.Object
    {
        public int Left;

        public int Top;

        public int Right;

        public int Bottom;
    }
}
