using System.Threading.Tasks;
using FenbeFen.Plugin.Referrer;

namespace DranoRio.Tests.Core
{
    /// <summary>The install referrer of an app installed without a campaign link, as 008 answers.</summary>
    public class NoReferrer : IReferrer
    {
        public Task<string> Get() => Task.FromResult<string>(null);
    }
}
