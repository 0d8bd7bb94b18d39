/*
 * Answers whether walk translations and brandings are kept on the device and whether they are
 * marked for update, using only file-system checks on absolute paths built by the resolver.
 */
using System.IO;
using DranoRio.Enumeration.Enums;
using DranoRio.Services.Interfaces.Offline;


namespace DranoRio.Services.Implementations.Offline
{
    public class OfflineAvaibilityService : IOfflineAvaibilityService
    {
        protected IOfflineResolverService OfflineResolverService { get; }

        public OfflineAvaibilityService(IOfflineResolverService offlineResolverService)
        {
            OfflineResolverService = offlineResolverService;
        }

        /// <summary>
        /// A walk language counts as stored when its absolute folder exists, e.g. root/12/de for
        /// walk 12 in "de", whether or not a data file is inside it.
        /// </summary>
        public bool IsStored(int id, string lang)
        {
            return Directory.Exists(OfflineResolverService.LocalPath(Storage.WALKS, id, lang, true));
        }

        public bool IsBrandingStored(int id)
        {
            return Directory.Exists(OfflineResolverService.LocalPath(Storage.BRANDINGS, id, null, true));
        }

        public bool IsUpdateAvailable(int id, string lang)
        {
            // An update is pending only while an update.flag file sits in that same folder.
            return File.Exists(Path.Combine(OfflineResolverService.LocalPath(Storage.WALKS, id, lang, true), "update.flag"));
        }

        public bool IsBrandingUpdateAvailable(int id)
        {
            return File.Exists(Path.Combine(OfflineResolverService.LocalPath(Storage.BRANDINGS, id, null, true), "update.flag"));
        }
    }
}
