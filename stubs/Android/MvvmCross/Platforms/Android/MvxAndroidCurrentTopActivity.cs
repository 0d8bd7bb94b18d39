// Stands in for MvvmCross's Android tracker of the activity on top: an activity that runs here
// sets itself, and clears itself when it finishes.
using global::Android.App;

namespace MvvmCross.Platforms.Android
{
    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity { get; set; }
    }
}
