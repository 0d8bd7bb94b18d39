// Stands in for AndroidX.Fragment's Fragment.
namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public Android.Views.View View { get; set; }
    }
}
