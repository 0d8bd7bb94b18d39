/*
 * Finds an install referrer string and matches it to a DeferredLink, with a lock flag.
 */
using System.Threading.Tasks;
using DranoRio.Models.Entities.System;

namespace DranoRio.Services.Interfaces.Remote {

    public interface IDeferredInstallService {
        bool IsLocked { get; }

        void Lock();

        Task<string> FindReferrer();
        Task<DeferredLink> MatchReferrer(string referrer);
    }
}
