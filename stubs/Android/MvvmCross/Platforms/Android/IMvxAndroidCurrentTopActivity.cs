// Stands in for MvvmCross's Android contract that names the activity on top.
using global::Android.App;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}
