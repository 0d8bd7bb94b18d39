// Stands in for Mono.Android's Android.OS.IParcelable: an object that can travel in an intent.
namespace Android.OS
{
    public interface IParcelable
    {
    }
}
