// Stands in for Plugin.MediaManager's volume control: keeps the mute state and announces changes.
namespace MediaManager.Volume
{
    public class VolumeManager : IVolumeManager
    {
        private bool _muted;

        public event VolumeChangedEventHandler VolumeChanged;

        public bool Muted
        {
            get => _muted;
            set
            {
                if (_muted == value)
                {
                    return;
                }
                _muted = value;
                VolumeChanged?.Invoke(this, new VolumeChangedEventArgs(value));
            }
        }
    }
}
