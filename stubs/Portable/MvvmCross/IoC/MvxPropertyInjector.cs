// Stands in for MvvmCross's property injector. The app only names it (to keep it through the
// Android linker); the container here injects through constructors alone.
namespace MvvmCross.IoC
{
    public class MvxPropertyInjector
    {
    }
}
