// Stands in for MvvmCross's Android base class of tasks that run against the top activity.
namespace MvvmCross.Platforms.Android
{
    public class MvxAndroidTask
    {
    }
}
