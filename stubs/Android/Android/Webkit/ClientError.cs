// Stands in for Mono.Android's Android.Webkit.ClientError: why a load failed.
namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Connect = -6
    }
}
