using System.Threading.Tasks;

namespace FenbeFen.Plugin.Referrer
{
    /// <summary>The referrer the app was installed with.</summary>
    public interface IReferrer
    {
        /// <summary>The referrer value, or null when none is known.</summary>
        Task<string> Get();
    }
}
