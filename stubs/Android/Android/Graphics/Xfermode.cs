// Stands in for Mono.Android's Android.Graphics.Xfermode: how drawn pixels mix with those below.
namespace Android.Graphics
{
    public class Xfermode : Java.Lang.Object
    {
    }
}
