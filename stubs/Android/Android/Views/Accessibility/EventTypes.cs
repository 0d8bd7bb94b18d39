// Stands in for Mono.Android's Android.Views.Accessibility.EventTypes.
namespace Android.Views.Accessibility
{
    public enum EventTypes
    {
        WindowStateChanged = 32,
        Announcement = 16384
    }
}
