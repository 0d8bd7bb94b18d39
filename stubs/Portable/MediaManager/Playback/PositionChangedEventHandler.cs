// Stands in for Plugin.MediaManager's position change handler.
namespace MediaManager.Playback
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}
