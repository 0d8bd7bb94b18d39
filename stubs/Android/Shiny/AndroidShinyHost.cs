// Stands in for Shiny's Android host: it hands on to the portable host, with the platform's
// registrations added to the startup's.
using System;
using Android.App;
using Microsoft.Extensions.DependencyInjection;

namespace Shiny
{
    public static class AndroidShinyHost
    {
        public static void Init(Application androidApp, IShinyStartup startup = null, Action<IServiceCollection> platformBuild = null)
        {
            ShinyHost.Init(startup, platformBuild);
        }
    }
}
