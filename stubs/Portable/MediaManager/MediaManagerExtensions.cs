// Stands in for Plugin.MediaManager's player helpers.
using System.Threading.Tasks;
using MediaManager.Player;

namespace MediaManager
{
    public static class MediaManagerExtensions
    {
        public static bool IsPlaying(this IMediaManager mediaManager) => mediaManager.State == MediaPlayerState.Playing;

        public static bool IsBuffering(this IMediaManager mediaManager)
            => mediaManager.State == MediaPlayerState.Buffering || mediaManager.State == MediaPlayerState.Loading;

        public static Task PlayPause(this IMediaManager mediaManager)
            => mediaManager.IsPlaying() ? mediaManager.Pause() : mediaManager.Play();
    }
}
