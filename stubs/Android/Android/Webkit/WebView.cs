// Stands in for Mono.Android's Android.Webkit.WebView. Nothing is rendered here: loading a URL
// fetches it over HTTP and reports to the clients as a WebView does (page started, a received
// error when the request fails, progress, page finished), and keeps the history for Back.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : View
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly List<string> _history = new List<string>();
        private int _current = -1;
        private WebViewClient _client = new WebViewClient();
        private WebChromeClient _chromeClient = new WebChromeClient();

        public WebSettings Settings { get; } = new WebSettings();

        public string Url => _current < 0 ? null : _history[_current];

        public void SetWebViewClient(WebViewClient client)
        {
            _client = client;
        }

        public void SetWebChromeClient(WebChromeClient client)
        {
            _chromeClient = client;
        }

        public void LoadUrl(string url)
        {
            _history.RemoveRange(_current + 1, _history.Count - _current - 1);
            _history.Add(url);
            _current++;
            _ = Load(url);
        }

        public void Reload()
        {
            _ = Load(Url);
        }

        public bool CanGoBack()
        {
            return _current > 0;
        }

        public void GoBack()
        {
            _current--;
            _ = Load(Url);
        }

        public void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        public void OnPause()
        {
        }

        public void OnResume()
        {
        }

        public void PauseTimers()
        {
        }

        public void ResumeTimers()
        {
        }

        public void Destroy()
        {
        }

        private async Task Load(string url)
        {
            // Clients are called on the calling thread here, and after the await on whatever
            // thread resumes it, not on Android's UI thread.
            _client.OnPageStarted(this, url, null);
            try
            {
                using (await Http.GetAsync(url))
                {
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is TaskCanceledException)
            {
                _client.OnReceivedError(this, new Request(url), new WebResourceError(ClientError.Connect, e.Message));
            }
            // Progress is reported once, at 100, after the request ends, while Android also
            // reports values along the way.
            _chromeClient.OnProgressChanged(this, 100);
            _client.OnPageFinished(this, url);
        }

        private sealed class Request : IWebResourceRequest
        {
            public Request(string url)
            {
                Url = Android.Net.Uri.Parse(url);
            }

            public Android.Net.Uri Url { get; }

            public bool IsForMainFrame => true;
        }
    }
}
