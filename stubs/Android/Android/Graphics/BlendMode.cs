// Stands in for Mono.Android's Android.Graphics.BlendMode.
namespace Android.Graphics
{
    public sealed class BlendMode : Java.Lang.Object
    {
        private BlendMode()
        {
        }

        public static BlendMode SrcIn { get; } = new BlendMode();
    }
}
