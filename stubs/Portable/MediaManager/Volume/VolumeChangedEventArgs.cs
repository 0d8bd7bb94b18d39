// Stands in for Plugin.MediaManager's volume change data.
using System;

namespace MediaManager.Volume
{
    public class VolumeChangedEventArgs : EventArgs
    {
        public VolumeChangedEventArgs(bool muted)
        {
            Muted = muted;
        }

        public bool Muted { get; }
    }
}
