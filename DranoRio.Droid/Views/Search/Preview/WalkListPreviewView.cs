/*
 * Shows the walk list preview view model in a dialog fragment that cannot be cancelled, styled
 * with the preview theme. Its list is a bound recycler view laid out as a two-column grid with
 * spacing between cells. The list is looked up right after binding inflation, configured there,
 * and released again when the fragment's view is destroyed.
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
using MvvmCross.Plugin.Color.Platforms.Android;
using System;

namespace DranoRio.Droid.Views.Search.Preview
{
    [MvxDialogFragmentPresentation(Cancelable = false)]
    public class WalkListPreviewView : MvxDialogFragment<WalkListPreviewViewModel>
    {
        #region Properties
        /// <summary>
        /// Holds a value only between OnCreateView and OnDestroyView.
        /// </summary>
        private MvvmCross.DroidX.RecyclerView.MvxRecyclerView SelectorListView { get; set; }
        #endregion

        #region Constructors
        public WalkListPreviewView() { }
        public WalkListPreviewView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        #endregion

        #region Methods
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.DialogTheme_PreviewStyle);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.dialogview_preview_walklist, container, false);

            SelectorListView = view.FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.list);
            // The grid uses two columns, the same count passed to the spacing decoration below.
            SelectorListView.SetLayoutManager(new DranoRio.Droid.Components.Widgets.PreventAccessibilityGridLayoutManager(Activity, 2));

            // The gap between cells reuses the color_shadow_size dimension, truncated from float
            // pixels to an int.
            SelectorListView.AddItemDecoration(new DranoRio.Droid.Utils.Decorator.GridSpaceItemDecoration(2, (int)Resources.GetDimension(Resource.Dimension.color_shadow_size), true));
            using (var container_view = view.FindViewById<View>(Resource.Id.preview_container))
            {
                // Clipping to the outline keeps child drawing inside the container's outline
                // shape.
                container_view.ClipToOutline = true;
            }

            return view;
        }
        public override void OnDestroyView()
        {
            // Released after the base teardown and cleared, so a recreated view gets a fresh
            // lookup in OnCreateView.
            base.OnDestroyView();
            SelectorListView?.Dispose();
            SelectorListView = null;
        }
        #endregion
    }
}
