// Stands in for MvvmCross's dialog fragment: a dialog fragment whose binding context holds its view
// model.
using System;
using global::Android.Runtime;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public class MvxDialogFragment : AndroidX.Fragment.App.DialogFragment, IMvxBindingContextOwner
    {
        public MvxDialogFragment()
        {
        }

        public MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxAndroidBindingContext();

        /// <summary>
        /// Setting it only sets the binding context; MvvmCross's dialog fragment also calls
        /// OnViewModelSet, which is absent here.
        /// </summary>
        public IMvxViewModel ViewModel
        {
            get => BindingContext.DataContext as IMvxViewModel;
            set => BindingContext.DataContext = value;
        }
    }
}
