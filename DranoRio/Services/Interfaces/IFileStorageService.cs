/*
 * Path-based file storage that saves and reads back text, byte arrays, streams and typed entities.
 * Every save reports success as a boolean. Stream saves also take optional long progress and
 * cancellation. Flags are created or removed synchronously by folder path and name.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace DranoRio.Services.Interfaces {

    public interface IFileStorageService {
        Task<bool> SaveFileAsync(string path, string data);
        Task<bool> SaveEntityAsync<T>(string path, T entity);
        Task<T> ReadEntityAsync<T>(string path);
        Task<bool> SaveAsync(string path, byte[] data);
        Task<bool> SaveAsync(string path, Stream ms, System.IProgress<long> progress = null, CancellationToken cancellationToken = default);
        Task<byte[]> ReadAsync(string path);
        Task<string> ReadFileAsync(string path);
        Task<bool> Delete(string path);
        void CreateFlag(string path, string name);
        void RemoveFlag(string path, string name);
    }
}
