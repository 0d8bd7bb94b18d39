// Stand-in for the three servers the app talks to: its backend HTTP API, the Matomo analytics
// server and the Google Directions API. One HTTP listener on 127.0.0.1 answers for all of them.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Stubs.Server
{
    /// <summary>
    /// Serves, under one base URL: the backend at the root (walks, stations, brandings, deferred,
    /// email), media files under media/, Matomo at any path ending in matomo.php or piwik.php, and
    /// Directions at maps/api/directions/json. Answers come from the files in DataFolder; posted
    /// e-mails and tracking hits go to OutputFolder.
    /// </summary>
    public class StubServer : IDisposable
    {
        private HttpListener _listener;
        private BackendApi _backend;
        private MatomoEndpoint _matomo;
        private DirectionsApi _directions;

        /// <summary>
        /// Without a data folder the shipped data beside the assembly is used; without an output
        /// folder a new folder under the temp path is made.
        /// </summary>
        public StubServer(string dataFolder = null, string outputFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetDirectoryName(typeof(StubServer).Assembly.Location), "stub-server-data");
            OutputFolder = outputFolder ?? Path.Combine(Path.GetTempPath(), "stub-server-" + Guid.NewGuid().ToString("N"));
        }

        public string DataFolder { get; }

        public string OutputFolder { get; }

        /// <summary>
        /// For example http://127.0.0.1:5123/, with the trailing slash; also the backend base URL
        /// and the Matomo URL.
        /// </summary>
        public string BaseUrl { get; private set; }

        public string DirectionsUrl => BaseUrl + "maps/api/directions/json";

        /// <summary>
        /// One line per tracking hit: its parameters as a query string.
        /// </summary>
        public string HitsFile => Path.Combine(OutputFolder, "matomo-hits.log");

        /// <summary>
        /// One file per posted e-mail.
        /// </summary>
        public string MailFolder => Path.Combine(OutputFolder, "mails");

        /// <summary>
        /// When set, each request is logged here with its status.
        /// </summary>
        public TextWriter Log { get; set; }

        /// <summary>
        /// Listens on the port, or on a free one when it is 0, and returns the base URL.
        /// </summary>
        public string Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            BaseUrl = $"http://127.0.0.1:{port}/";
            Directory.CreateDirectory(OutputFolder);
            _backend = new BackendApi(new StubData(DataFolder, BaseUrl), MailFolder);
            _matomo = new MatomoEndpoint(HitsFile);
            _directions = new DirectionsApi();

            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(AcceptLoop);

            return BaseUrl;
        }

        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task AcceptLoop()
        {
            var listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            StubResponse answer;
            try
            {
                answer = Route(request);
            }
            catch (Exception ex)
            {
                answer = StubResponse.Error(500, ex.Message);
            }

            Log?.WriteLine($"{request.HttpMethod} {request.RawUrl} -> {answer.Status}");

            var response = context.Response;
            try
            {
                response.StatusCode = answer.Status;
                foreach (var header in answer.Headers)
                {
                    response.AddHeader(header.Key, header.Value);
                }
                if (answer.ContentType != null)
                {
                    response.ContentType = answer.ContentType;
                }
                response.ContentLength64 = answer.Body.Length;
                response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client went away; nothing is left to answer.
            }
        }

        private StubResponse Route(HttpListenerRequest request)
        {
            var segments = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            var last = segments[segments.Length - 1];

            if (last == "matomo.php" || last == "piwik.php")
            {
                return _matomo.Handle(request);
            }
            if (segments.Length >= 2 && segments[segments.Length - 2] == "directions" && last == "json")
            {
                return _directions.Handle(request);
            }
            return _backend.Handle(request, segments);
        }
    }
}
