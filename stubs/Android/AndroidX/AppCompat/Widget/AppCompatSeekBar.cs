// Stands in for AndroidX.AppCompat's AppCompatSeekBar.
namespace AndroidX.AppCompat.Widget
{
    public class AppCompatSeekBar : Android.Widget.SeekBar
    {
    }
}
