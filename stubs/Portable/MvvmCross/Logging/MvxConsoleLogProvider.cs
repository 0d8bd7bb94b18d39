// Stands in for MvvmCross's default log provider: console logs.
namespace MvvmCross.Logging
{
    public class MvxConsoleLogProvider : IMvxLogProvider
    {
        public IMvxLog GetLogFor(string name) => new MvxConsoleLog(name);
    }
}
