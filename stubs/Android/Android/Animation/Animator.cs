// Stands in for Mono.Android's Android.Animation.Animator. Nothing is drawn here, so starting it
// does nothing.
namespace Android.Animation
{
    public class Animator : Java.Lang.Object
    {
        public void SetInterpolator(ITimeInterpolator value)
        {
        }

        public Animator SetDuration(long duration)
        {
            return this;
        }

        public void Start()
        {
        }
    }
}
