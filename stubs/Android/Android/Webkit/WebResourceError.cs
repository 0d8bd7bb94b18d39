// Stands in for Mono.Android's Android.Webkit.WebResourceError.
namespace Android.Webkit
{
    public class WebResourceError : Java.Lang.Object
    {
        /// <summary>
        /// Android gives this class no public constructor.
        /// </summary>
        public WebResourceError(ClientError errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }

        public ClientError ErrorCode { get; }

        public string Description { get; }
    }
}
