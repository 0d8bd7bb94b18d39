// Stands in for Mono.Android's Android.Content.TrimMemory: the levels passed to OnTrimMemory.
namespace Android.Content
{
    public enum TrimMemory
    {
        Complete = 80,
        UiHidden = 20
    }
}
