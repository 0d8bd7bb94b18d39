/*
 * Describes a file with a remote URL and a settable local location under a special folder.
 */
using System;

namespace DranoRio.Models.Interfaces {

    public interface IAsset {
        string FileName { get; }
        string LocalPath { get; set; }
        Environment.SpecialFolder SpecialFolder { get; set; }
        string RemoteUrl { get; }
        string AbsoluteResourcePath { get; }
        string Resource { get; }
    }

}
