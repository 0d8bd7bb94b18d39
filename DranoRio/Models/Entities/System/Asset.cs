/*
 * Points at a file by remote URL or local path and checks on each read whether a local copy
 * exists. Resource returns the local path when one exists and the remote URL otherwise. Paths
 * starting with "res:" are internal and always count as local.
 */
using DranoRio.Models.Converters;
using DranoRio.Models.Interfaces;
using Newtonsoft.Json;
using System;
using System.IO;

namespace DranoRio.Models.Entities.System
{
    [JsonConverter(typeof(AssetConverter))]
    public class Asset : IAsset
    {
        public string RemoteUrl { get; set; }
        public string LocalPath { get; set; }
        public Environment.SpecialFolder SpecialFolder { get; set; } = Environment.SpecialFolder.MyDocuments;
        /// <summary>
        /// LocalPath acts as a folder under SpecialFolder here, but as the full path for internal
        /// "res:" assets and for a plain local path, which has no remote URL to name the file.
        /// </summary>
        public string AbsoluteResourcePath => Path.Combine(Environment.GetFolderPath(SpecialFolder), LocalPath ?? string.Empty, IsInternal || RemoteUrl != null ? FileName : string.Empty);
        public string LocalResource => IsLocal ? IsInternal ? LocalPath : AbsoluteResourcePath : null;
        public string Resource => IsLocal ? LocalResource : RemoteUrl;
        /// <summary>
        /// Reads the file system on every access, so Resource and equality can change once a file
        /// appears.
        /// </summary>
        public bool IsLocal => IsInternal || File.Exists(AbsoluteResourcePath);
        public bool IsInternal => LocalPath?.StartsWith("res:") ?? false;
        /// <summary>
        /// Builds a Uri from the res: path or RemoteUrl and keeps the last path segment; new Uri
        /// throws on null, so one of them must be set.
        /// </summary>
        public string FileName => Path.GetFileName(new Uri(IsInternal ? LocalPath : RemoteUrl).LocalPath);

        public Asset() { }

        public Asset(string resource)
        {
            // Only absolute http or https addresses become RemoteUrl; any other string, including
            // a file URI, becomes LocalPath.
            if (Uri.TryCreate(resource, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                RemoteUrl = resource;
            }
            else
            {
                LocalPath = resource;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var file = obj as Asset;

            return file != null && Resource == file.Resource;
        }

        public override int GetHashCode()
        {
            return Resource?.GetHashCode() ?? 0;
        }
    }
}
