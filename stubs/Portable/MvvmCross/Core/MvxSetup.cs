// Stands in for MvvmCross's platform-neutral setup. Initialize runs the start sequence: the IoC
// container with the core services, the [MvxPlugin] plugins of the app's assemblies, the app's
// Initialize, the value converters, the platform's bindings, the presenter. StartAsync then runs
// the app start that the app registered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        private readonly object _lock = new object();
        private bool _initialized;

        public IMvxApplication Application { get; private set; }

        public virtual void Initialize()
        {
            lock (_lock)
            {
                if (_initialized)
                {
                    return;
                }
                InitializeIoC();
                LoadPlugins();
                Application = CreateApp();
                Application.Initialize();
                FillValueConverters(Mvx.IoCProvider.Resolve<IMvxValueConverterRegistry>());
                InitializeBindings();
                var presenter = CreateViewPresenter();
                if (presenter != null)
                {
                    Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
                }
                _initialized = true;
            }
        }

        public virtual Task StartAsync(object hint = null)
        {
            Initialize();
            return Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync(hint);
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeIoC()
        {
            var ioc = MvxIoCProvider.Initialize();
            ioc.RegisterSingleton<IMvxLogProvider>(new MvxConsoleLogProvider());
            ioc.RegisterSingleton<IMvxLog>(new MvxConsoleLog());
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            ioc.RegisterSingleton<IMvxValueConverterRegistry>(new MvxValueConverterRegistry());
        }

        /// <summary>
        /// The setup's and the app's assemblies and everything they reference, outside the framework.
        /// </summary>
        protected virtual IEnumerable<Assembly> GetPluginAssemblies()
        {
            var found = new Dictionary<string, Assembly>();
            var pending = new Stack<Assembly>(new[] { GetType().Assembly, AppAssembly });
            while (pending.Count > 0)
            {
                var assembly = pending.Pop();
                if (found.ContainsKey(assembly.FullName))
                {
                    continue;
                }
                found[assembly.FullName] = assembly;
                foreach (var reference in assembly.GetReferencedAssemblies().Where(r => !IsFramework(r.Name)))
                {
                    try
                    {
                        pending.Push(Assembly.Load(reference));
                    }
                    catch (System.IO.IOException)
                    {
                        // A reference that is not shipped with the app has no plugin to offer.
                    }
                }
            }
            return found.Values;
        }

        protected virtual void LoadPlugins()
        {
            var plugins = GetPluginAssemblies()
                .SelectMany(LoadableTypes)
                .Where(t => !t.IsAbstract && typeof(IMvxPlugin).IsAssignableFrom(t) && t.GetCustomAttribute<MvxPluginAttribute>() != null);
            foreach (var plugin in plugins)
            {
                ((IMvxPlugin)Mvx.IoCProvider.IoCConstruct(plugin)).Load();
            }
        }

        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => new[] { AppAssembly };

        /// <summary>
        /// Each converter class is registered under its name without the "ValueConverter" or
        /// "Converter" ending.
        /// </summary>
        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            var converters = ValueConverterAssemblies
                .SelectMany(LoadableTypes)
                .Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(IMvxValueConverter).IsAssignableFrom(t)
                            && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var converter in converters)
            {
                var name = converter.Name;
                foreach (var ending in new[] { "ValueConverter", "Converter" })
                {
                    if (name.EndsWith(ending, StringComparison.Ordinal) && name.Length > ending.Length)
                    {
                        name = name.Substring(0, name.Length - ending.Length);
                        break;
                    }
                }
                registry.AddOrOverwrite(name, (IMvxValueConverter)Activator.CreateInstance(converter));
            }
        }

        /// <summary>
        /// The platform's binding registrations (target factories) go here.
        /// </summary>
        protected virtual void InitializeBindings()
        {
        }

        /// <summary>
        /// Without a presenter, navigation builds and initializes view models but shows nothing.
        /// </summary>
        protected virtual IMvxViewPresenter CreateViewPresenter() => null;

        protected virtual Assembly AppAssembly => Application?.GetType().Assembly ?? GetType().Assembly;

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static bool IsFramework(string name)
            => name == "netstandard" || name == "mscorlib" || name.StartsWith("System", StringComparison.Ordinal)
               || name.StartsWith("Microsoft.", StringComparison.Ordinal) || name == "Newtonsoft.Json";
    }
}
