// Stands in for MvvmCross's binding log: warnings go to standard error.
namespace MvvmCross.Binding
{
    public static class MvxBindingLog
    {
        public static void Warning(string message)
        {
            System.Console.Error.WriteLine("[Binding warning] " + message);
        }
    }
}
