// Stands in for Shiny's startup contract: the app registers its background services.
using Microsoft.Extensions.DependencyInjection;

namespace Shiny
{
    public interface IShinyStartup
    {
        void ConfigureServices(IServiceCollection services);
    }
}
