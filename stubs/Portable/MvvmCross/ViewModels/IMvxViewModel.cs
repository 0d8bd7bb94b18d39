// Stands in for MvvmCross's view-model contract: preparation, initialization, the view lifecycle
// and saved state.
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel
    {
        void Prepare();

        Task Initialize();

        void ViewCreated();

        void ViewAppearing();

        void ViewAppeared();

        void ViewDisappearing();

        void ViewDisappeared();

        void ViewDestroy(bool viewFinishing = true);

        void SaveState(IMvxBundle state);

        void ReloadState(IMvxBundle state);
    }
}
