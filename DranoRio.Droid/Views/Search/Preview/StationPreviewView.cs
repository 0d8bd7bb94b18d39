/*
 * Presents the station preview view model as a dialog fragment that cannot be dismissed by
 * cancelling, styled with the preview dialog theme and filled from a layout inflated with
 * bindings.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using DranoRio.ViewModels.Search.Preview;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using System;

namespace DranoRio.Droid.Views.Search.Preview
{
    [MvxDialogFragmentPresentation(Cancelable = false)]
    public class StationPreviewView : MvxDialogFragment<StationPreviewViewModel>
    {
        #region Constructors
        public StationPreviewView() { }
        /// <summary>
        /// Used when the runtime wraps an existing Java instance of this fragment.
        /// </summary>
        public StationPreviewView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        #endregion

        #region Methods
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The style is set in OnCreate, before the dialog is built, so the preview theme takes
            // effect.
            this.SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.DialogTheme_PreviewStyle);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The base result is discarded; BindingInflate builds the layout with its bindings to
            // the view model, and false keeps it from being attached to the container here.
            return this.BindingInflate(Resource.Layout.dialogview_preview_stations, container, false);
        }
        #endregion
    }
}
