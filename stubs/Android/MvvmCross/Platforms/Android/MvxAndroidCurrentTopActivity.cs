// Stands in for MvvmCross's Android tracker of the activity on top: the presenter sets the
// activity it shows, and the one below when that one closes; the splash activity sets itself
// while the app starts.
using global::Android.App;

namespace MvvmCross.Platforms.Android
{
    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity { get; set; }
    }
}
