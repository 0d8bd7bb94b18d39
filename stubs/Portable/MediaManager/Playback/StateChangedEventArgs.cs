// Stands in for Plugin.MediaManager's player state change data.
using System;
using MediaManager.Player;

namespace MediaManager.Playback
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(MediaPlayerState state)
        {
            State = state;
        }

        public MediaPlayerState State { get; }
    }
}
