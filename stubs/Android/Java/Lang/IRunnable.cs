// Stands in for Java's java.lang.Runnable interface.
namespace Java.Lang
{
    public interface IRunnable
    {
        void Run();
    }
}
