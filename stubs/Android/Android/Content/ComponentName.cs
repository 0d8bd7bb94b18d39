// Stands in for Mono.Android's Android.Content.ComponentName: the activity that handles an intent.
namespace Android.Content
{
    public class ComponentName : Java.Lang.Object
    {
    }
}
