// Stands in for Plugin.MediaManager's volume control.
namespace MediaManager.Volume
{
    public interface IVolumeManager
    {
        event VolumeChangedEventHandler VolumeChanged;

        bool Muted { get; set; }
    }
}
