// Stands in for Mono.Android's Android.Webkit.WebViewClient: what a WebView reports of its loads.
using Android.Graphics;
using Android.Runtime;

namespace Android.Webkit
{
    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
        {
        }

        /// <summary>
        /// Android passes main-frame errors on to the older overload; this empty stub passes
        /// nothing on.
        /// </summary>
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
        }
    }
}
