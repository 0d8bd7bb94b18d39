/*
 * Extends the storage directory description with a file name, so FilePath points to a file inside
 * the folder that FolderPath resolves.
 */
using System;
using System.IO;

namespace DranoRio.Enumeration.Attributes
{
    public class StorageListAttribute : StorageAttribute
    {
        public string Filename { get; }

        /// <summary>
        /// Same combination as FolderPath with Filename appended; Path.Combine discards earlier
        /// segments if a later one is rooted.
        /// </summary>
        public string FilePath => Path.Combine(Environment.GetFolderPath(SpecialFolder), this.DirectoryPath, this.Filename);
        internal StorageListAttribute(Environment.SpecialFolder specialFolder, string directoryPath, string filename) : base(specialFolder, directoryPath)
        {
            Filename = filename;
        }
    }
}
