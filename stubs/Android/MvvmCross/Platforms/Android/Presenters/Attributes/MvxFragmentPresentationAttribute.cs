// Stands in for MvvmCross's Android fragment presentation: the fragment is shown in the container
// FragmentContentId of its host, which is the fragment of FragmentHostViewType when given, else
// the activity of ActivityHostViewModelType, else the activity on top. Animation values of
// int.MinValue mean none.
using System;
using MvvmCross.Presenters.Attributes;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        public MvxFragmentPresentationAttribute(
            Type activityHostViewModelType = null,
            int fragmentContentId = global::Android.Resource.Id.Content,
            bool addToBackStack = false,
            int enterAnimation = int.MinValue,
            int exitAnimation = int.MinValue,
            int popEnterAnimation = int.MinValue,
            int popExitAnimation = int.MinValue,
            int transitionStyle = int.MinValue,
            Type fragmentHostViewType = null,
            bool isCacheableFragment = false,
            string tag = null,
            string popBackStackImmediateName = "",
            MvxPopBackStack popBackStackImmediateFlag = MvxPopBackStack.None)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
            EnterAnimation = enterAnimation;
            ExitAnimation = exitAnimation;
            PopEnterAnimation = popEnterAnimation;
            PopExitAnimation = popExitAnimation;
            TransitionStyle = transitionStyle;
            FragmentHostViewType = fragmentHostViewType;
            IsCacheableFragment = isCacheableFragment;
            Tag = tag;
            PopBackStackImmediateName = popBackStackImmediateName;
            PopBackStackImmediateFlag = popBackStackImmediateFlag;
        }

        public Type ActivityHostViewModelType { get; set; }

        public int FragmentContentId { get; set; }

        public bool AddToBackStack { get; set; }

        /// <summary>
        /// The presenter here never reads the four animations or TransitionStyle, so they change
        /// nothing, while MvvmCross's Android presenter sets them on the fragment transaction;
        /// IsCacheableFragment, Tag and the two pop-back-stack values are not read here either.
        /// </summary>
        public int EnterAnimation { get; set; }

        public int ExitAnimation { get; set; }

        public int PopEnterAnimation { get; set; }

        public int PopExitAnimation { get; set; }

        public int TransitionStyle { get; set; }

        public Type FragmentHostViewType { get; set; }

        public bool IsCacheableFragment { get; set; }

        public string Tag { get; set; }

        public string PopBackStackImmediateName { get; set; }

        public MvxPopBackStack PopBackStackImmediateFlag { get; set; }
    }
}
