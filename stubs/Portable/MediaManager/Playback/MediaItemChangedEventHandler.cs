// Stands in for Plugin.MediaManager's current item change handler.
using MediaManager.Media;

namespace MediaManager.Playback
{
    public delegate void MediaItemChangedEventHandler(object sender, MediaItemEventArgs e);
}
