// Stands in for Mono.Android's Android.Views.Animations.AccelerateDecelerateInterpolator.
using Android.Animation;

namespace Android.Views.Animations
{
    public class AccelerateDecelerateInterpolator : Java.Lang.Object, ITimeInterpolator
    {
    }
}
