// Stands in for MvvmCross's Android setup. On top of the portable start sequence (IoC, the
// [MvxPlugin] plugins, App.Initialize, value converters, then the presenter) it registers the top
// activity tracker, fills the target binding registry from FillTargetFactories, and makes the
// presenter from the Android view assemblies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Plugin;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public class MvxAndroidSetup<TApplication> : MvxSetup<TApplication> where TApplication : class, IMvxApplication
    {
        /// <summary>
        /// The app's own views and the framework's widgets.
        /// </summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly, typeof(MvxAndroidSetup<>).Assembly };

        /// <summary>
        /// Every assembly of the app ships in its package, so plugins are looked for in each
        /// assembly the app ships (those beside the program) that builds on MvvmCross, not only in
        /// those the code names.
        /// </summary>
        protected override IEnumerable<Assembly> GetPluginAssemblies()
        {
            var mvvmCross = typeof(IMvxPlugin).Assembly.GetName().Name;
            var shipped = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator)
                .Where(path => path.StartsWith(AppContext.BaseDirectory, StringComparison.Ordinal))
                .Select(path => Assembly.Load(AssemblyName.GetAssemblyName(path)))
                .Where(assembly => assembly.GetReferencedAssemblies().Any(r => r.Name == mvvmCross));
            return base.GetPluginAssemblies().Concat(shipped).Distinct();
        }

        protected override void InitializeIoC()
        {
            base.InitializeIoC();
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
        }

        protected override void InitializeBindings()
        {
            var registry = new MvxTargetBindingFactoryRegistry();
            FillTargetFactories(registry);
            Mvx.IoCProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);
        }

        /// <summary>
        /// The framework's own bindings (text, visibility, clicks, ...) belong to a binding engine
        /// that does not run here, so the base registers none.
        /// </summary>
        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxAndroidViewPresenter(AndroidViewAssemblies);
        }
    }
}
