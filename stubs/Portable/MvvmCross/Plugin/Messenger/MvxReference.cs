// Stands in for MvvmCross's choice of how the messenger holds a subscriber.
namespace MvvmCross.Plugin.Messenger
{
    public enum MvxReference
    {
        Weak,
        Strong
    }
}
