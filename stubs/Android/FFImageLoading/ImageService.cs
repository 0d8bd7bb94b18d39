// Stands in for FFImageLoading's image service: it starts loads from a file, a URL or a drawable
// of the app. Nothing is decoded or kept in memory here, so there is no memory cache to clear.
using FFImageLoading.Work;

namespace FFImageLoading
{
    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        public TaskParameter LoadFile(string filepath)
        {
            return new TaskParameter(ImageSource.Filepath, filepath);
        }

        public TaskParameter LoadUrl(string url)
        {
            return new TaskParameter(ImageSource.Url, url);
        }

        public TaskParameter LoadCompiledResource(string resourceName)
        {
            return new TaskParameter(ImageSource.CompiledResource, resourceName);
        }

        public void InvalidateMemoryCache()
        {
        }

        /// <summary>
        /// Nothing is loaded in the background here, so there is no work to pause.
        /// </summary>
        public void SetPauseWork(bool pauseWork)
        {
        }
    }
}
