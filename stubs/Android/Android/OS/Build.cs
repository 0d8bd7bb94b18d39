// Stands in for Mono.Android's Android.OS.Build: the stand-in device reports API level 29.
namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
}
