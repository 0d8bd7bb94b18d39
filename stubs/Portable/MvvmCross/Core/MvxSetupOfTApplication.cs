// Stands in for MvvmCross's setup of a given application type.
using System.Reflection;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public class MvxSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp() => Mvx.IoCProvider.IoCConstruct<TApplication>();

        protected override Assembly AppAssembly => typeof(TApplication).Assembly;
    }
}
