// Stands in for AndroidX.Fragment's FragmentActivity.
using Android.App;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
    }
}
