// Stands in for Mono.Android's Android.OS.BuildVersionCodes.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        Q = 29
    }
}
