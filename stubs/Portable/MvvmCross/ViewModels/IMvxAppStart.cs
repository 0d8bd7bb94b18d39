// Stands in for MvvmCross's app start: shows the first view model.
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public interface IMvxAppStart
    {
        bool IsStarted { get; }

        Task StartAsync(object hint = null);
    }
}
