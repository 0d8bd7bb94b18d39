// Stands in for Shiny's host: builds the service container from the startup (and the platform's
// additions) and resolves from it.
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Shiny.Jobs;

namespace Shiny
{
    public abstract class ShinyHost
    {
        public static IServiceProvider Container { get; private set; }

        public static void Init(IShinyStartup startup = null, Action<IServiceCollection> platformBuild = null)
        {
            var services = new ServiceCollection();
            startup?.ConfigureServices(services);
            platformBuild?.Invoke(services);
            services.TryAddSingleton<IJobManager, JobManager>();
            Container = services.BuildServiceProvider();
        }

        public static T Resolve<T>() => Container.GetService<T>();
    }
}
