// Stands in for MvvmCross's typed preference fragment.
using MvvmCross.ViewModels;

namespace MvvmCross.DroidX.Preference
{
    public abstract class MvxPreferenceFragmentCompat<TViewModel> : MvxPreferenceFragmentCompat where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
