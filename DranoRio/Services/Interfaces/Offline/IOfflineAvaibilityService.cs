/*
 * Synchronous checks of whether walks, by id and language, and brandings are stored or have
 * updates.
 */
namespace DranoRio.Services.Interfaces.Offline {

    public interface IOfflineAvaibilityService {
        bool IsStored(int id, string lang);
        bool IsBrandingStored(int id);
        bool IsUpdateAvailable(int id, string lang);
        bool IsBrandingUpdateAvailable(int id);
    }
}
