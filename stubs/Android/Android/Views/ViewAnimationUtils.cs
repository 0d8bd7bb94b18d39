// Stands in for Mono.Android's Android.Views.ViewAnimationUtils.
using Android.Animation;

namespace Android.Views
{
    public static class ViewAnimationUtils
    {
        /// <summary>
        /// The arguments are ignored here, unlike Android's reveal animator.
        /// </summary>
        public static Animator CreateCircularReveal(View view, int centerX, int centerY, float startRadius, float endRadius)
        {
            return new Animator();
        }
    }
}
