using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;

namespace DranoRio.Droid.Presenter.Attributes
{
    /// <summary>
    /// A fragment shown inside another fragment: the live fragment of fragmentHostViewType, in its
    /// fragmentContentId container. With MvxPopBackStack.Self its own earlier entries there are
    /// popped before it is shown again.
    /// </summary>
    public class MvxNestedFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public MvxNestedFragmentPresentationAttribute(
            Type activityHostViewModelType,
            int fragmentContentId,
            bool addToBackStack,
            int enterAnimation,
            int exitAnimation,
            int popEnterAnimation,
            int popExitAnimation,
            int transitionStyle,
            Type fragmentHostViewType,
            bool isCacheableFragment,
            string tag,
            string popBackStackImmediateName,
            MvxPopBackStack popBackStackImmediateFlag)
            : base(activityHostViewModelType, fragmentContentId, addToBackStack, enterAnimation, exitAnimation, popEnterAnimation,
                popExitAnimation, transitionStyle, fragmentHostViewType, isCacheableFragment, tag, popBackStackImmediateName, popBackStackImmediateFlag)
        {
        }
    }
}
