// Stands in for Mono.Android's Android.Graphics.PaintFlags.
namespace Android.Graphics
{
    [System.Flags]
    public enum PaintFlags
    {
        AntiAlias = 1
    }
}
