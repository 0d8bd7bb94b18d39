using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using DranoRio.ViewModels.Branding.Preview;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace DranoRio.Droid.Views.Branding.Preview
{
    /// <summary>
    /// A branding shown before it is applied. The dialog cannot be dismissed by tapping outside:
    /// it closes through ConfirmCommand or CloseCommand, so the caller always gets its answer.
    /// </summary>
    [MvxDialogFragmentPresentation(Cancelable = false)]
    [Register("DranoRio.Droid.Views.Branding.Preview.BrandingPreviewView")]
    public class BrandingPreviewView : MvxDialogFragment<BrandingPreviewViewModel>
    {
        public BrandingPreviewView() { }
        public BrandingPreviewView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The style must be set before the dialog is created for the theme to apply.
            SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.DialogTheme_PreviewStyle);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.dialogview_preview_branding, container, false);
        }
    }
}
