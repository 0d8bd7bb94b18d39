// Stands in for MvvmCross's fragment: a fragment whose binding context holds its view model.
using System;
using global::Android.Runtime;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public class MvxFragment : AndroidX.Fragment.App.Fragment, IMvxBindingContextOwner
    {
        public MvxFragment()
        {
        }

        public MvxFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxAndroidBindingContext();

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        /// <summary>
        /// Setting it only sets the binding context; MvvmCross's fragment also calls its virtual
        /// OnViewModelSet, which this stub lacks.
        /// </summary>
        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }
    }
}
