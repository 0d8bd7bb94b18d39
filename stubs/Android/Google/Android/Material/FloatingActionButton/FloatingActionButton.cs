// Stands in for Material's FloatingActionButton: shown or hidden. Nothing is drawn here.
namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : global::Android.Widget.ImageButton
    {
        public void Show()
        {
            Visibility = global::Android.Views.ViewStates.Visible;
        }

        public void Hide()
        {
            Visibility = global::Android.Views.ViewStates.Invisible;
        }
    }
}
