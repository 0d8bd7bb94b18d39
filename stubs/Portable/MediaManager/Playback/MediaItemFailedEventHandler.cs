// Stands in for Plugin.MediaManager's failed item handler.
using MediaManager.Media;

namespace MediaManager.Playback
{
    public delegate void MediaItemFailedEventHandler(object sender, MediaItemFailedEventArgs e);
}
