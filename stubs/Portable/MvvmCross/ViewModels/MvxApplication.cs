// Stands in for MvvmCross's application base: the app's creatable types and its start screen.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// The public, non-abstract, non-generic classes of the application's own assembly.
        /// </summary>
        protected IEnumerable<Type> CreatableTypes()
            => GetType().Assembly.GetTypes()
                .Where(t => t.IsClass && t.IsPublic && !t.IsAbstract && !t.ContainsGenericParameters
                            && t.GetConstructors().Length > 0);

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
            => Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(() => new MvxAppStart<TViewModel>(Mvx.IoCProvider.Resolve<IMvxNavigationService>()));
    }
}
