using DranoRio.Droid.Presenter.Attributes;
using DranoRio.Droid.Views.WalkView;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace DranoRio.Droid.Presenter
{
    /// <summary>
    /// The MvvmCross presenter with nested fragments: a view marked MvxNestedFragmentPresentation
    /// is shown inside the live fragment of its host view type (StationView's station_content).
    /// The walk shows one page at a time in FragmentView's two frames.
    /// </summary>
    public class ViewPresenter : MvxAndroidViewPresenter
    {
        public ViewPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

        protected override void RegisterAttributeTypes()
        {
            base.RegisterAttributeTypes();
            Register<MvxNestedFragmentPresentationAttribute>(ShowNestedFragment);
        }

        /// <summary>
        /// A page shown in content_frame or walk_content_frame of FragmentView closes the page in
        /// the other frame, which the layout would show over it or leave over it.
        /// </summary>
        protected override async Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (!await base.ShowFragment(view, attribute, request))
                return false;

            var page = ShownViews.Last();
            var frames = new[] { Resource.Id.content_frame, Resource.Id.walk_content_frame };
            if (page.Host?.ViewType != typeof(FragmentView) || !frames.Contains(page.ContainerId))
                return true;

            foreach (var other in ShownViews.Where(v => v.Host == page.Host && frames.Contains(v.ContainerId) && v.ContainerId != page.ContainerId).ToList())
                await Close(other.ViewModel);
            return true;
        }

        /// <summary>
        /// False when no fragment of the host view type is shown.
        /// </summary>
        protected virtual Task<bool> ShowNestedFragment(Type view, MvxNestedFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = FindHost(attribute);
            if (host == null)
                return Task.FromResult(false);

            // Popped as itself: its earlier entries in the host go before it is shown again.
            if (attribute.PopBackStackImmediateFlag == MvxPopBackStack.Self)
            {
                foreach (var earlier in ShownViews.Where(v => v.Host == host && v.ViewType == view).ToList())
                    Remove(earlier);
            }

            return ShowFragment(view, attribute, request);
        }
    }
}
