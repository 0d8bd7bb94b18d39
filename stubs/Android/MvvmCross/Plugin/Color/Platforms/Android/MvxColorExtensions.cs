// Stands in for MvvmCross's Color plugin on Android: a shared colour as an Android colour.
namespace MvvmCross.Plugin.Color.Platforms.Android
{
    public static class MvxColorExtensions
    {
        public static global::Android.Graphics.Color ToNativeColor(this System.Drawing.Color color)
        {
            return new global::Android.Graphics.Color(color.ToArgb());
        }
    }
}
