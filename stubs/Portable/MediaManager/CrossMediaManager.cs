// Stands in for Plugin.MediaManager's entry point: one shared player.
namespace MediaManager
{
    public static class CrossMediaManager
    {
        public static IMediaManager Current { get; } = new MediaManagerImplementation();
    }
}
