/*
 * Base class for MvvmCross fragments typed to a view model. It inflates and binds the layout given
 * by FragmentId. When attached, it sets the activity title to the lowercased Title and raises an
 * accessibility window-state event.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Views;

using AndroidX.Fragment.App;

using MvvmCross.Base;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace DranoRio.Droid.Views
{
    public abstract class BaseFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        protected abstract string Title { get; }
        protected abstract int FragmentId { get; }

        public BaseFragment() { }
        public BaseFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState) {
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return this.BindingInflate(FragmentId, container, false);
        }

        public new TViewModel ViewModel {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        /// <summary>
        /// This overload handles attachment only below Android M. On M and later, the Context
        /// overload does the work, so the title is not set twice.
        /// </summary>
        public override void OnAttach(Android.App.Activity activity) {
            base.OnAttach(activity);
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.M) {
                OnAttachToContext(activity);
            }
        }

        [Android.Annotation.TargetApi(Value = (int)BuildVersionCodes.M)]
        public override void OnAttach(Context context) {
            base.OnAttach(context);
            OnAttachToContext(context);
        }

        protected void OnAttachToContext(Context context) {
            // The title is skipped if no view model is set yet, if the context is not an activity,
            // or if Title is empty.
            if (ViewModel != null && context is Android.App.Activity && Title != string.Empty) {
                ((Android.App.Activity)Activity).Title = Title.ToLower();
                ((Android.App.Activity)Activity).Window.DecorView.SendAccessibilityEvent(Android.Views.Accessibility.EventTypes.WindowStateChanged);
            }
        }
        public override void OnDetach() {
            base.OnDetach();
            Dispose();
        }
    }
}
