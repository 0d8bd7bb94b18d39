/*
 * Reads and writes whole files by path: raw bytes, streamed copies, text, JSON-serialized objects
 * and empty marker files. Most operations run inside an async lock keyed on the runtime type and
 * the path string, so calls for one path wait for each other while different paths run in
 * parallel. The byte, stream, text-write and delete methods swallow exceptions and report false or
 * null. ReadFileAsync, the entity methods and the flag methods let exceptions through.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DranoRio.Services.Interfaces;
using DranoRio.Utils.Extensions;
using KeyedSemaphores;
using Newtonsoft.Json;

namespace DranoRio.Services.Implementations
{
    public class FileStorageService : IFileStorageService
    {
        public async Task<bool> SaveAsync(string path, byte[] data)
        {
            // The key holds the exact path string, so only calls that spell the path identically
            // wait on each other.
            using (await KeyedSemaphore.LockAsync($"{GetType()}:{path}"))
            {
                try
                {
                    // Creates missing parent folders first. A bare file name yields an empty
                    // directory name, CreateDirectory throws, and the method returns false.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // FileMode.Create truncates an existing file, and FileShare.None keeps other
                    // handles out until the write ends.
                    using (FileStream sourceStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, bufferSize: 4096, useAsync: true))
                        await sourceStream.WriteAsync(data, 0, data.Length);
                    return true;
                }
                catch (Exception)
                {
                    // ignored
                }

                return false;
            }
        }

        /// <summary>
        /// Same locking and truncation as the byte overload, but copies from the stream's current
        /// position in 81920-byte chunks, optionally reporting progress.
        /// </summary>
        public async Task<bool> SaveAsync(string path, Stream ms, IProgress<long> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (await KeyedSemaphore.LockAsync($"{GetType()}:{path}"))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (FileStream sourceStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, bufferSize: 4096, useAsync: true))
                        if (progress == null)
                            await ms.CopyToAsync(sourceStream, 81920, cancellationToken);
                        else
                            await ms.CopyToAsync(sourceStream, 81920, progress, cancellationToken);
                    return true;
                }
                catch (Exception)
                {
                    // ignored
                }

                // Cancellation arrives as an exception caught above, so a cancelled copy returns
                // false after the file was already truncated and partly written.
                return false;
            }
        }


        /// <summary>
        /// Returns the whole file as bytes, or null when it is missing or any step throws;
        /// ListStorageService treats null as an empty list.
        /// </summary>
        public async Task<byte[]> ReadAsync(string path)
        {
            using (await KeyedSemaphore.LockAsync($"{GetType()}:{path}"))
            {
                try
                {
                    if (!File.Exists(path))
                        return null;

                    byte[] bytes;
                    using (FileStream sourceStream = File.Open(path, FileMode.Open))
                    {
                        bytes = new byte[sourceStream.Length];
                        await sourceStream.ReadAsync(bytes, 0, (int) sourceStream.Length);
                    }

                    return bytes;
                }
                catch (Exception)
                {
                    // ignored
                }

                return null;
            }
        }

        /// <summary>
        /// Unlike SaveAsync it does not create the parent folder, so a missing folder yields false.
        /// </summary>
        public async Task<bool> SaveFileAsync(string path, string data)
        {
            using (await KeyedSemaphore.LockAsync($"{GetType()}:{path}"))
            {
                try
                {
                    using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, bufferSize: 4096, useAsync: true))
                    using (StreamWriter sw = new StreamWriter(stream))
                    {
                        // OpenOrCreate keeps old content, so truncating stops a shorter new text
                        // from leaving the old tail behind.
                        stream.SetLength(0); // clear stream
                        await sw.WriteLineAsync(data);
                    }

                    return true;
                }
                catch (Exception)
                {
                    // ignored
                }

                return false;
            }
        }

        /// <summary>
        /// The existence check runs before the lock is taken, and read errors propagate instead of
        /// becoming null.
        /// </summary>
        public async Task<string> ReadFileAsync(string path)
        {
            if (!File.Exists(path))
                return null;

            using (await KeyedSemaphore.LockAsync($"{GetType()}:{path}"))
            using (StreamReader r = new StreamReader(path))
                return await r.ReadToEndAsync();
        }

        /// <summary>
        /// Creates the folder here because SaveFileAsync does not; serialization errors reach the
        /// caller.
        /// </summary>
        public async Task<bool> SaveEntityAsync<T>(string path, T entity)
        {
            string directoryPath = Path.GetDirectoryName(path);
            string json = JsonConvert.SerializeObject(entity);

            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);

            return await SaveFileAsync(path, json);
        }

        public async Task<T> ReadEntityAsync<T>(string path)
        {
            string json = await ReadFileAsync(path);

            // A missing file gives null, mapped to default(T), e.g. null for a class or 0 for int.
            if (string.IsNullOrEmpty(json))
                return default(T);

            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// True only when an existing file was deleted; missing or undeletable files give false.
        /// </summary>
        public async Task<bool> Delete(string path)
        {
            using (await KeyedSemaphore.LockAsync($"{GetType()}:{path}"))
                try
                {
                    if (!File.Exists(path))
                        return false;
                    File.Delete(path);
                    return true;
                }
                catch (Exception)
                {
                    // ignored
                }

            return false;
        }

        /// <summary>
        /// Disposes the handle at once so the empty name.flag file is not held open; throws if the
        /// folder is missing.
        /// </summary>
        public void CreateFlag(string path, string name)
        {
            File.Create(Path.Combine(path, $"{name}.flag")).Dispose();
        }

        public void RemoveFlag(string path, string name)
        {
            if (File.Exists(Path.Combine(path, $"{name}.flag")))
                File.Delete(Path.Combine(path, $"{name}.flag"));
        }
    }
}
