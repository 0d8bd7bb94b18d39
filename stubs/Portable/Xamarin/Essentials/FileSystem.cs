// Stands in for Xamarin.Essentials' FileSystem: the app's folders under one data directory on this
// machine, DRANORIO_DATA or else the user's local application data.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public const string DataDirectoryVariable = "DRANORIO_DATA";

        private static string Root
        {
            get
            {
                var root = Environment.GetEnvironmentVariable(DataDirectoryVariable);
                return string.IsNullOrEmpty(root)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DranoRio")
                    : root;
            }
        }

        public static string AppDataDirectory => Directory.CreateDirectory(Path.Combine(Root, "files")).FullName;

        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(Root, "cache")).FullName;
    }
}
