using DranoRio.Models.Entities.System;
using FFImageLoading;
using FFImageLoading.Work;

namespace DranoRio.Droid.Utils.Extensions
{
    public static class ImageServiceExtensions
    {
        /// <summary>
        /// Internal "res:" assets load the app's drawable of that name, local assets their file,
        /// and all others their remote URL.
        /// </summary>
        public static TaskParameter LoadAsset(this IImageService imageService, Asset asset)
        {
            if (asset.IsInternal)
                return imageService.LoadCompiledResource(asset.LocalPath.Substring("res:".Length));

            return asset.IsLocal ? imageService.LoadFile(asset.LocalResource) : imageService.LoadUrl(asset.RemoteUrl);
        }
    }
}
