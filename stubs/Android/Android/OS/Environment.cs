// Stands in for Mono.Android's Android.OS.Environment: the shared storage folders are folders of
// this machine's temporary folder.
namespace Android.OS
{
    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), type));
        }
    }
}
