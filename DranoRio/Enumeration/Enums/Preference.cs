/*
 * Ties the single preference value to its settings key through an attribute.
 */
using DranoRio.Enumeration.Attributes;

namespace DranoRio.Enumeration.Enums {

    public enum Preference {
        [Setting("preference.offline.DownloadMode")]
        OFFLINE_DOWNLOAD_MODE
    }
}
