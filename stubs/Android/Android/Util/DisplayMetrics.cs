// Stands in for Mono.Android's Android.Util.DisplayMetrics: the stand-in screen is of medium
// density, one pixel per dp.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
    }
}
