// Stands in for MvvmCross's AppCompat activity: an activity whose binding context holds its view
// model; OnViewModelSet runs when the view model is set.
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public class MvxActivity : AndroidX.AppCompat.App.AppCompatActivity, IMvxBindingContextOwner
    {
        public IMvxBindingContext BindingContext { get; set; } = new MvxAndroidBindingContext();

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set
            {
                DataContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet()
        {
        }
    }
}
