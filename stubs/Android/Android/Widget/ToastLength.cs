// Stands in for Mono.Android's Android.Widget.ToastLength.
namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0
    }
}
