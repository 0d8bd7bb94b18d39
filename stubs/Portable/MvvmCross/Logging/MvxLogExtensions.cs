// Stands in for MvvmCross's log helpers: one call per level, with format arguments.
using System;

namespace MvvmCross.Logging
{
    /// <summary>
    /// Only four helpers exist here, and Trace and Info take no format arguments.
    /// </summary>
    public static class MvxLogExtensions
    {
        public static void Trace(this IMvxLog log, string message)
            => log.Log(MvxLogLevel.Trace, () => message);

        public static void Info(this IMvxLog log, string message)
            => log.Log(MvxLogLevel.Info, () => message);

        public static void Error(this IMvxLog log, string message, params object[] args)
            => log.Log(MvxLogLevel.Error, () => message, null, args);

        public static void ErrorException(this IMvxLog log, string message, Exception exception, params object[] formatParams)
            => log.Log(MvxLogLevel.Error, () => message, exception, formatParams);
    }
}
