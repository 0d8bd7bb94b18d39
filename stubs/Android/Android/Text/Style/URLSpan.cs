// Stands in for Mono.Android's Android.Text.Style.URLSpan: a link, which a tap opens in the app
// that views its URL.
using Android.Content;

namespace Android.Text.Style
{
    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; }

        public override void OnClick(Android.Views.View widget)
        {
            widget.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(URL)));
        }
    }
}
