// Stands in for FFImageLoading's image service contract.
using FFImageLoading.Work;

namespace FFImageLoading
{
    public interface IImageService
    {
        TaskParameter LoadFile(string filepath);

        TaskParameter LoadUrl(string url);

        TaskParameter LoadCompiledResource(string resourceName);

        void InvalidateMemoryCache();

        void SetPauseWork(bool pauseWork);
    }
}
