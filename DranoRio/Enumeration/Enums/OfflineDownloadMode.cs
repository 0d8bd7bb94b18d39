/*
 * Names the three offline download modes: never, always, or WLAN.
 */
namespace DranoRio.Enumeration.Enums {

    public enum OfflineDownloadMode {
        NEVER,
        ALWAYS,
        WLAN,
    }
}
