// Stands in for Plugin.MediaManager's Android initialisation. The player here needs no context.
using Android.Content;

namespace MediaManager
{
    public static class MediaManagerAndroidExtensions
    {
        public static void Init(this IMediaManager mediaManager, Context context)
        {
        }
    }
}
