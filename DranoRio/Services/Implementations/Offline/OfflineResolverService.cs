/*
 * Builds the relative and absolute paths under which walks, brandings and station files are kept,
 * reading the directory settings and special folder from the StorageAttribute on each Storage
 * value. The int overloads forward to the string ones, and every path starts at RootPath, so a
 * walk's data file resolves as root/uid/locale/data.json.
 */
using System;
using System.IO;
using DranoRio.Enumeration.Enums;
using DranoRio.Enumeration.Extensions;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces.Offline;

namespace DranoRio.Services.Implementations.Offline
{
    public class OfflineResolverService : IOfflineResolverService
    {
        public string AbsolutePath(Storage storage)
        {
            return Environment.GetFolderPath(storage.GetAttribute<Enumeration.Attributes.StorageAttribute>().SpecialFolder);
        }

        public string RootPath(Storage storage, bool absoluteUri = false)
        {
            // absoluteUri picks FolderPath over DirectoryPath from the storage's attribute; the
            // other methods only pass the flag through.
            if (!absoluteUri)
            {
                return storage.GetAttribute<Enumeration.Attributes.StorageAttribute>().DirectoryPath;
            }
            else
            {
                return storage.GetAttribute<Enumeration.Attributes.StorageAttribute>().FolderPath;
            }
        }

        public string LocalPath(Storage storage, int uid, string subfolder = null, bool absoluteUri = false)
        {
            return LocalPath(storage, uid.ToString(), subfolder, absoluteUri);
        }
        
        public string LocalPath(Storage storage, string uid, string subfolder = null, bool absoluteUri = false)
        {
            var path = RootPath(storage, absoluteUri);

            // A null subfolder becomes an empty segment because Path.Combine rejects null
            // arguments; e.g. WALKS, "12" and "de" give root/12/de.
            return Path.Combine(path, uid, subfolder ?? string.Empty);
        }

        public string LocalPath(Walk walk, Station station, bool absoluteUri = false)
        {
            // Station files of a stored walk live under its locale folder, e.g. walk 12 in "de"
            // with station 34 gives root/12/de/stations/34.
            return Path.Combine(LocalPath(Storage.WALKS, walk.Uid.ToString(), walk.Translation.Locale, absoluteUri), "stations", station.Uid.ToString());
        }

        public string LocalPath(string tmpFolder, Station station, bool absoluteUri = false)
        {
            // Unlike the other overloads, the temporary folder sits directly under the WALKS
            // special folder from AbsolutePath when absoluteUri is set, and stays relative
            // otherwise.
            return Path.Combine(absoluteUri ? AbsolutePath(Storage.WALKS) : "", tmpFolder, "stations", station.Uid.ToString());
        }

        public string LocalFilePath(Storage storage, int uid, string subfolder = null, bool absoluteUri = false)
        {
            return LocalFilePath(storage, uid.ToString(), subfolder, absoluteUri);
        }

        public string LocalFilePath(Storage storage, string uid, string subfolder = null, bool absoluteUri = false)
        {
            return Path.Combine(LocalPath(storage, uid, subfolder ?? string.Empty, absoluteUri), "data.json");
        }
    }
}
