/*
 * Tells the web client which URL to request and whether to show a busy indicator; both values are
 * fixed at construction.
 */
namespace DranoRio.Framework.Navigation.Parameters
{
    public class WebClientParameters
    {
        public WebClientParameters(string requestUrl, bool isBusyIndicatorEnabled)
        {
            RequestUrl = requestUrl;
            IsBusyIndicatorEnabled = isBusyIndicatorEnabled;
        }
        public string RequestUrl { get; }
        public bool IsBusyIndicatorEnabled { get; }
    }
}
