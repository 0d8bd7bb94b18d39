using System;
using System.Threading.Tasks;
using Android.Webkit;
using Android.Widget;
using DranoRio.Droid;
using DranoRio.Droid.Views.Web;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Web;
using Xunit;

namespace DranoRio.Tests.Screens
{
    [Collection("App")]
    public class WebClientViewTests
    {
        private readonly AppFixture _app;

        public WebClientViewTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// The bound request loads in the view's WebView. A page that cannot be reached shows the
        /// load error, and the page-finished report that follows does not clear it.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task A_requested_page_loads_or_shows_the_load_error(bool reachable)
        {
            var viewModel = new WebClientViewModel();
            viewModel.Prepare(new WebClientParameters(reachable ? _app.Server.BaseUrl + "brandings" : "http://127.0.0.1:1/", true));
            var view = new WebClientView { ViewModel = viewModel };
            var layout = new FrameLayout();
            layout.AddView(new WebView { Id = Resource.Id.webView });
            var finished = new TaskCompletionSource<bool>();
            view.LoadingCompleted += (sender, e) => finished.TrySetResult(true);

            view.OnViewCreated(layout, null);
            view.OnActivityCreated(null);

            Assert.Same(finished.Task, await Task.WhenAny(finished.Task, Task.Delay(10000)));
            Assert.False(viewModel.IsBusy);
            Assert.Equal(!reachable, viewModel.DetectedError);
        }

        /// <summary>
        /// An image of the page that cannot be loaded does not show the load error.
        /// </summary>
        [Fact]
        public void A_failed_image_of_the_page_does_not_fail_the_page()
        {
            var viewModel = new WebClientViewModel();
            var client = new WebClientView.BaseClient(new WebClientView { ViewModel = viewModel });

            client.OnReceivedError(new WebView(), new ImageRequest(), new WebResourceError(ClientError.Connect, "refused"));

            Assert.False(viewModel.DetectedError);
        }

        private sealed class ImageRequest : IWebResourceRequest
        {
            public Android.Net.Uri Url => Android.Net.Uri.Parse("http://127.0.0.1:1/image.png");

            public bool IsForMainFrame => false;
        }
    }
}
