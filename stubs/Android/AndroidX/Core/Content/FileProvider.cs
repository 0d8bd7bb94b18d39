// Stands in for AndroidX.Core's FileProvider: the content URI that the provider of the authority
// hands out for a file, named after the file here, as no paths file is read.
using Android.Content;

namespace AndroidX.Core.Content
{
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetFileName(file.AbsolutePath));
        }
    }
}
