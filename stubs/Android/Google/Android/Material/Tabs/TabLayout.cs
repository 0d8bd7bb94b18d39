// Stands in for Material's TabLayout. Nothing is drawn here.
namespace Google.Android.Material.Tabs
{
    public class TabLayout : global::Android.Widget.FrameLayout
    {
        public void SetSelectedTabIndicatorColor(int color)
        {
        }
    }
}
