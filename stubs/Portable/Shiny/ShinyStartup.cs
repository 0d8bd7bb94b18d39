// Stands in for Shiny's startup base.
using Microsoft.Extensions.DependencyInjection;

namespace Shiny
{
    public abstract class ShinyStartup : IShinyStartup
    {
        public abstract void ConfigureServices(IServiceCollection services);
    }
}
