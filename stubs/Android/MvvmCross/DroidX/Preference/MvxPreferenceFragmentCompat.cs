// Stands in for MvvmCross's preference fragment: a preference fragment whose binding context holds
// its view model.
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.DroidX.Preference
{
    public abstract class MvxPreferenceFragmentCompat : AndroidX.Preference.PreferenceFragmentCompat, IMvxBindingContextOwner
    {
        public IMvxBindingContext BindingContext { get; set; } = new MvxAndroidBindingContext();

        public IMvxViewModel ViewModel
        {
            get => BindingContext.DataContext as IMvxViewModel;
            set => BindingContext.DataContext = value;
        }
    }
}
