// Stands in for MvvmCross's default log: writes each entry to the console.
using System;

namespace MvvmCross.Logging
{
    public class MvxConsoleLog : IMvxLog
    {
        private readonly string _name;

        public MvxConsoleLog(string name = null)
        {
            _name = name;
        }

        public bool IsLogLevelEnabled(MvxLogLevel logLevel) => true;

        public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
        {
            if (messageFunc == null)
            {
                return true;
            }
            var message = messageFunc();
            if (formatParameters != null && formatParameters.Length > 0)
            {
                message = string.Format(message, formatParameters);
            }
            var prefix = string.IsNullOrEmpty(_name) ? string.Empty : _name + ": ";
            Console.WriteLine($"[{logLevel}] {prefix}{message}{(exception == null ? string.Empty : " " + exception)}");
            return true;
        }
    }
}
