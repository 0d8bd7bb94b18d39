// Stands in for FFImageLoading's load request. Loading reads the bytes of the file or URL (with the
// retries asked for) and hands them on undecoded; a drawable of the app is set by its id. The
// down-sampling size is kept but, with no decoding, not applied.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Graphics;
using FFImageLoading.Drawables;

namespace FFImageLoading.Work
{
    public class TaskParameter
    {
        private static readonly HttpClient Client = new HttpClient();

        private Action<Exception> _onError;
        private int _retryCount;
        private int _retryDelayInMs;

        public TaskParameter(ImageSource source, string path)
        {
            Source = source;
            Path = path;
        }

        public ImageSource Source { get; }

        public string Path { get; }

        public TaskParameter DownSample(int width = 0, int height = 0, bool allowUpscale = false)
        {
            return this;
        }

        public TaskParameter Error(Action<Exception> action)
        {
            _onError = action;
            return this;
        }

        public TaskParameter Retry(int retryCount = 0, int millisecondDelay = 0)
        {
            _retryCount = retryCount;
            _retryDelayInMs = millisecondDelay;
            return this;
        }

        public async Task<SelfDisposingBitmapDrawable> AsBitmapDrawableAsync()
        {
            return new SelfDisposingBitmapDrawable(new Bitmap(await LoadBytes()));
        }

        /// <summary>
        /// A failed load reports to Error and leaves the view as it was.
        /// </summary>
        public async Task Into(global::Android.Widget.ImageView imageView)
        {
            if (Source == ImageSource.CompiledResource)
            {
                imageView.SetImageResource(imageView.Context.Resources.GetIdentifier(Path, "drawable", imageView.Context.PackageName));
                return;
            }
            try
            {
                imageView.SetImageBitmap(new Bitmap(await LoadBytes()));
            }
            catch (Exception)
            {
                // Already reported through Error.
            }
        }

        private async Task<byte[]> LoadBytes()
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    switch (Source)
                    {
                        case ImageSource.Filepath:
                            return await File.ReadAllBytesAsync(Path);
                        case ImageSource.Url:
                            return await Client.GetByteArrayAsync(Path);
                        default:
                            throw new NotSupportedException("A compiled resource has no bytes here: " + Path);
                    }
                }
                catch (Exception) when (attempt < _retryCount)
                {
                    await Task.Delay(_retryDelayInMs);
                }
                catch (Exception e)
                {
                    _onError?.Invoke(e);
                    throw;
                }
            }
        }
    }
}
