// Stands in for Plugin.MediaManager's repeat modes, named as the app sets them.
namespace MediaManager.Playback
{
    public enum RepeatMode
    {
        None,
        One,
        All
    }
}
