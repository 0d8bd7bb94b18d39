// Stands in for Plugin.MediaManager's volume change handler.
namespace MediaManager.Volume
{
    public delegate void VolumeChangedEventHandler(object sender, VolumeChangedEventArgs e);
}
