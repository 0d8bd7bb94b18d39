// Stands in for MvvmCross's log contract.
using System;

namespace MvvmCross.Logging
{
    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);

        bool IsLogLevelEnabled(MvxLogLevel logLevel);
    }
}
