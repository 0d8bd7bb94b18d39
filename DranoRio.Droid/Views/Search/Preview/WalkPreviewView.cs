/*
 * Shows a walk preview view model as an MvvmCross dialog fragment: OnCreate applies the preview
 * dialog theme, then OnCreateView supplies a layout that binds to the view model.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using DranoRio.Utils;
using DranoRio.ViewModels.Search.Preview;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using System;

namespace DranoRio.Droid.Views.Search.Preview
{
    /// <summary>
    /// Unlike the station preview, this dialog is cancelable, so the user can dismiss it.
    /// </summary>
    [MvxDialogFragmentPresentation(Cancelable = true)]
    public class WalkPreviewView : MvxDialogFragment<WalkPreviewViewModel>
    {
        #region Constructors
        /// <summary>
        /// Android needs a public parameterless constructor to recreate the fragment after a
        /// configuration change or process restore.
        /// </summary>
        public WalkPreviewView() { }
        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance of this fragment.
        /// </summary>
        public WalkPreviewView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        #endregion

        #region Methods
        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The style must be set before the dialog is created for the theme to apply.
            this.SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.DialogTheme_PreviewStyle);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base view is discarded in favour of the binding-inflated layout.
            base.OnCreateView(inflater, container, savedInstanceState);
            // The view is not attached to the container here, because the dialog fragment attaches
            // the returned view itself.
            return this.BindingInflate(Resource.Layout.dialogview_preview_walks, container, false);
        }
        #endregion
    }
}
