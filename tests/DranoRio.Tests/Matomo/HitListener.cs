/*
 * Serves HTTP on a loopback port picked at construction and queues each request's URL for a test
 * to take with Next. The constructor asks the system for a free port through a TcpListener on port
 * 0, then releases it so the HttpListener can bind it. A background loop answers each request with
 * the next queued status code, or 204 once none are left. Dispose closes the listener, and the
 * loop returns once waiting for a request throws.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace DranoRio.Tests.Matomo
{
    /// <summary>An HTTP listener on a free port of 127.0.0.1 that records each request's URL.</summary>
    public sealed class HitListener : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Lets Next block up to its timeout while the serving loop adds URLs from another thread.
        /// </summary>
        private readonly BlockingCollection<Uri> _hits = new BlockingCollection<Uri>();
        private readonly Queue<int> _statuses;

        /// <param name="statuses">Status codes for the first requests; later ones get 204.</param>
        public HitListener(params int[] statuses)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
            probe.Stop();

            _statuses = new Queue<int>(statuses);
            // HttpListener requires every prefix to end with a slash.
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public string Url { get; }

        /// <summary>The next request's URL, or null when none comes within the timeout.</summary>
        public Uri Next(int timeoutMs = 10000)
        {
            return _hits.TryTake(out var hit, timeoutMs) ? hit : null;
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                _hits.Add(context.Request.Url);
                // With statuses 500 and 200, the first request gets 500, the second 200, and every
                // later one 204.
                context.Response.StatusCode = _statuses.Count > 0 ? _statuses.Dequeue() : 204;
                context.Response.Close();
            }
        }
    }
}
