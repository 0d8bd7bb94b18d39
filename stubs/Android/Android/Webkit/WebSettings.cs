// Stands in for Mono.Android's Android.Webkit.WebSettings: it keeps the settings.
namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool AllowFileAccess { get; set; }

        public MixedContentHandling MixedContentMode { get; set; }
    }
}
