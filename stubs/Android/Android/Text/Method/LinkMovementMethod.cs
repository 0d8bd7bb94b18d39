// Stands in for Mono.Android's Android.Text.Method.LinkMovementMethod: taps on a text's clickable
// spans reach the spans.
namespace Android.Text.Method
{
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}
