// Stands in for Mono.Android's Android.Webkit.MixedContentHandling.
namespace Android.Webkit
{
    public enum MixedContentHandling
    {
        AlwaysAllow = 0,
        NeverAllow = 1
    }
}
