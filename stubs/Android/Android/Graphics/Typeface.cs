// Stands in for Mono.Android's Android.Graphics.Typeface.
namespace Android.Graphics
{
    public class Typeface : Java.Lang.Object
    {
    }
}
