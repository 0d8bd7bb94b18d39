using DranoRio.Droid.Presenter.Attributes;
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
