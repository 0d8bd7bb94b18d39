/*
 * Copies one stream into another in blocks of a caller-chosen size, with cancellation checked at
 * each read and write, and feeds the running byte count to a progress sink.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace DranoRio.Utils.Extensions
{
    public static class StreamExtension
    {
        /// <summary>
        /// Reports the total number of bytes copied so far after each block.
        /// </summary>
        public static async Task CopyToAsync(this Stream source, Stream destination, int bufferSize, IProgress<long> progress, CancellationToken cancellationToken)
        {
            var buffer = new byte[bufferSize];
            long totalBytesRead = 0;
            int bytesRead;

            // The loop ends when a read returns zero bytes, the end of source.
            while ((bytesRead = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
            {
                await destination.WriteAsync(buffer, 0, bytesRead, cancellationToken);
                totalBytesRead += bytesRead;
                // Reported only after the write, so the count never exceeds bytes written.
                progress.Report(totalBytesRead);
            }
        }
    }
}
