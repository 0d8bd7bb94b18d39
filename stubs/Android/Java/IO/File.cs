// Stands in for Mono.Android's Java.IO.File: a path on this machine.
using System;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }

        /// <summary>
        /// Names a new file in the directory; the file itself is not written here.
        /// </summary>
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            return new File(System.IO.Path.Combine(directory.AbsolutePath, prefix + Random.Shared.Next() + suffix));
        }
    }
}
