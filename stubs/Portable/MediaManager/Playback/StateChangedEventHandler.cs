// Stands in for Plugin.MediaManager's state change handler.
namespace MediaManager.Playback
{
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
}
