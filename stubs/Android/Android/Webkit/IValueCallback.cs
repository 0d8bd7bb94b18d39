// Stands in for Mono.Android's Android.Webkit.IValueCallback: the page's answer channel of a file
// chooser (null, one URI or an array of URIs).
namespace Android.Webkit
{
    public interface IValueCallback
    {
        void OnReceiveValue(object value);
    }
}
