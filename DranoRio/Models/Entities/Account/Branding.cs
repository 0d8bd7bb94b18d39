/*
 * Holds an account's branding, tied to a Profile: two colors, logo and title image assets, a legal
 * notice and a public-walks flag. RemoteAssets picks out the assets whose IsLocal is false, and
 * HasRemoteAssets tells whether there are any. Equality rests on the profile's Uid alone.
 */
using System;
using System.Collections.Generic;
using DranoRio.Enumeration.Types;
using DranoRio.Models.Entities.System;
using DranoRio.Models.Interfaces;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Account {
    [JsonConverter(typeof(Converters.BrandingConverter))]
    public class Branding : IOfflineItem {
        public Branding(Profile profile, bool isDefault) {
            IsDefault = isDefault;
            Profile = profile;

            // These defaults hold until replaced: the BLUE and GREEN colors, the two "res:"
            // assets, an empty legal notice and public walks allowed. LastFetchedAt keeps
            // DateTime's default.
            PrimaryColor = Colors.BLUE.ToSharedColor();
            SecondaryColor = Colors.GREEN.ToSharedColor();

            Logo = new Asset("res:dradenex");
            TitleImage = new Asset("res:dradenex_title_image");

            LegalNotice = string.Empty;
            HasPublicWalks = true;
        }

        public bool HasPublicWalks { get; set; }

        public global::System.Drawing.Color PrimaryColor { get; set; }

        public global::System.Drawing.Color SecondaryColor { get; set; }

        public Asset Logo { get; set; }
        public Asset TitleImage { get; set; }

        public Profile Profile { get; set; }

        public string LegalNotice { get; set; }

        public bool IsDefault { get; set; }

        public DateTime LastFetchedAt { get; set; }

        public bool HasRemoteAssets {
            // RemoteAssets builds a fresh list on each read; with both assets non-local, the count
            // is 2 and this returns true.
            get { return RemoteAssets.Count > 0; }
        }

        public List<IAsset> RemoteAssets {
            get {
                var remoteAssets = new List<IAsset>();

                if (!Logo.IsLocal) remoteAssets.Add(Logo);
                if (!TitleImage.IsLocal) remoteAssets.Add(TitleImage);

                return remoteAssets;
            }
        }

        public override bool Equals(object obj) {
            if (obj == null) return false;

            var other = obj as Branding;

            // Two brandings of the same profile are equal whatever their colors or assets. Profile
            // must be non-null on both sides.
            return other != null && Profile.Uid == other.Profile.Uid;
        }

        public override int GetHashCode() {
            return Profile.Uid.GetHashCode();
        }
    }
}
