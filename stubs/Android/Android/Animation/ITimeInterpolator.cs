// Stands in for Mono.Android's Android.Animation.ITimeInterpolator: the pace of an animation.
namespace Android.Animation
{
    public interface ITimeInterpolator
    {
    }
}
