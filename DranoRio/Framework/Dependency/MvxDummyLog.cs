/*
 * A logger that discards everything: it reports every level as disabled, and Log returns true
 * without writing anything.
 */
using MvvmCross.Logging;
using System;

namespace DranoRio.Framework.Dependency
{
    public class MvxDummyLog : IMvxLog
    {
        public bool IsLogLevelEnabled(MvxLogLevel logLevel)
        {
            return false;
        }

        public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
        {
            //ignore logging
            return true;
        }
    }
}
