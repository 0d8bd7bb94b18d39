/*
 * Resolves local storage paths from Storage locations: the absolute folder, its root, and per-item
 * folder or file paths. Items are found by numeric or string id with an optional subfolder.
 * Stations resolve under a walk or a temporary folder, and most methods accept an absoluteUri
 * flag.
 */
using DranoRio.Enumeration.Enums;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;

namespace DranoRio.Services.Interfaces.Offline {

    public interface IOfflineResolverService {
        string AbsolutePath(Storage storage);
        string RootPath(Storage storage, bool absoluteUri = false);

        string LocalPath(Storage storage, int uid, string subfolder = null, bool absoluteUri = false);
        string LocalPath(Storage storage, string uid, string subfolder = null, bool absoluteUri = false);
        string LocalPath(Walk walk, Station station, bool absoluteUri = false);
        /// <summary>
        /// Resolves a station path under a given temporary folder instead of a walk's folder.
        /// </summary>
        string LocalPath(string tmpFolder, Station station, bool absoluteUri = false);

        string LocalFilePath(Storage storage, int uid, string subfolder = null, bool absoluteUri = false);
        string LocalFilePath(Storage storage, string uid, string subfolder = null, bool absoluteUri = false);

    }
}
