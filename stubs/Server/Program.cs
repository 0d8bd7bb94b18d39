// Stand-in for the backend, Matomo and Google Directions servers: starts the stub server from the
// command line, e.g. dotnet run --project stubs/Server -- --port 5080 [--data DIR] [--out DIR].
using System;
using System.Threading;

namespace Stubs.Server
{
    /// <summary>
    /// Prints the base URL on the first line and the output folder on the second, then serves
    /// until Ctrl+C.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = 0;
            string data = null, output = null;
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(args[i + 1]);
                        break;
                    case "--data":
                        data = args[i + 1];
                        break;
                    case "--out":
                        output = args[i + 1];
                        break;
                    default:
                        Console.Error.WriteLine("usage: Stubs.Server [--port N] [--data DIR] [--out DIR]");
                        return 2;
                }
            }

            using (var server = new StubServer(data, output) { Log = Console.Out })
            {
                Console.WriteLine(server.Start(port));
                Console.WriteLine($"output: {server.OutputFolder}");

                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.Wait();
            }
            return 0;
        }
    }
}
