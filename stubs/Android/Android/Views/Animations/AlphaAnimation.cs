// Stands in for Mono.Android's Android.Views.Animations.AlphaAnimation: a fade between two alphas.
namespace Android.Views.Animations
{
    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
        }
    }
}
