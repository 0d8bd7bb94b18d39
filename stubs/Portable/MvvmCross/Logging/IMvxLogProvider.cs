// Stands in for MvvmCross's log provider, which hands out a log per name.
namespace MvvmCross.Logging
{
    public interface IMvxLogProvider
    {
        IMvxLog GetLogFor(string name);
    }
}
