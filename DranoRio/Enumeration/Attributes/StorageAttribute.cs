/*
 * Attribute describing a directory as a special folder plus a relative path, with only internal
 * construction.
 */
using System;
using System.IO;

namespace DranoRio.Enumeration.Attributes
{
    public class StorageAttribute : Attribute
    {
        public string DirectoryPath { get; }
        public Environment.SpecialFolder SpecialFolder { get; }

        /// <summary>
        /// Recomputed on each read by combining the current special-folder location with
        /// DirectoryPath, so it is not cached.
        /// </summary>
        public string FolderPath => Path.Combine(Environment.GetFolderPath(SpecialFolder), DirectoryPath);

        internal StorageAttribute(Environment.SpecialFolder specialFolder, string directoryPath)
        {
            DirectoryPath = directoryPath;
            SpecialFolder = specialFolder;
        }
    }
}
