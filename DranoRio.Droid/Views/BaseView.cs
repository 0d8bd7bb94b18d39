using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace DranoRio.Droid.Views
{
    /// <summary>
    /// The activity counterpart of BaseFragment: the base of the app's activities, each shown for
    /// the view model it names.
    /// </summary>
    public abstract class BaseView<TViewModel> : MvxActivity<TViewModel> where TViewModel : class, IMvxViewModel
    {
    }
}
