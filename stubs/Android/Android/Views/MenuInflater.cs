// Stands in for Mono.Android's Android.Views.MenuInflater. Menus are not inflated here.
namespace Android.Views
{
    public class MenuInflater : Java.Lang.Object
    {
        public void Inflate(int menuRes, IMenu menu)
        {
        }
    }
}
