using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DranoRio.Services.Interfaces.Offline;
using Shiny.Jobs;

namespace DranoRio.Jobs
{
    /// <summary>
    /// What the offline jobs share: the storage their "storage" parameter names, and the stored
    /// brandings.
    /// </summary>
    internal static class StorageParameter
    {
        /// <summary>
        /// The value may come back as the member, its name or its number once the job is
        /// persisted; Enum.Parse takes all three.
        /// </summary>
        public static Enums.Storage Of(JobInfo jobInfo)
        {
            return (Enums.Storage)Enum.Parse(typeof(Enums.Storage), jobInfo.Parameters["storage"].ToString());
        }

        /// <summary>
        /// Ids of the folders under the brandings root; temporary folders ("{prefix}_{id}") are
        /// not numeric and are left out.
        /// </summary>
        public static IEnumerable<int> StoredBrandings(IOfflineResolverService resolver)
        {
            var root = resolver.RootPath(Enums.Storage.BRANDINGS, true);

            if (!Directory.Exists(root))
            {
                return Enumerable.Empty<int>();
            }

            return Directory.GetDirectories(root)
                .Select(folder => int.TryParse(new DirectoryInfo(folder).Name, out var id) ? id : (int?)null)
                .Where(id => id.HasValue)
                .Select(id => id.Value)
                .ToList();
        }
    }
}
