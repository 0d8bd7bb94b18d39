// Stands in for Mono.Android's Android.Util.IAttributeSet: the attributes of a view in its layout.
namespace Android.Util
{
    public interface IAttributeSet
    {
    }
}
