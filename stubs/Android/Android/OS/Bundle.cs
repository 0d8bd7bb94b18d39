// Stands in for Mono.Android's Android.OS.Bundle: saved state handed to OnCreate.
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}
