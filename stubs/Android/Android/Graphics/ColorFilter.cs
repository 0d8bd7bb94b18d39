// Stands in for Mono.Android's Android.Graphics.ColorFilter.
namespace Android.Graphics
{
    public class ColorFilter : Java.Lang.Object
    {
    }
}
