// Stands in for Mono.Android's Android.Webkit.IWebResourceRequest.
namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }

        bool IsForMainFrame { get; }
    }
}
