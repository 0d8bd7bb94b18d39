// Stands in for Mono.Android's Android.Util.Log: the message goes to standard error.
namespace Android.Util
{
    public static class Log
    {
        public static int Error(string tag, string format, params object[] args)
        {
            System.Console.Error.WriteLine(tag + ": " + string.Format(format, args));
            return 0;
        }
    }
}
