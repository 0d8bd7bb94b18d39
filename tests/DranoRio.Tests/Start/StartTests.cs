using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DranoRio.Tests.Start
{
    /// <summary>
    /// The program as the README starts it, in a process of its own (the app's IoC container is
    /// one per process): the launcher with the stub server, BaseApplication, Setup and the app
    /// start.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void The_start_shows_the_start_screen()
        {
            var launcher = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                Environment = { ["DRANORIO_DATA"] = Path.Combine(Path.GetTempPath(), "dranorio-start-" + Guid.NewGuid().ToString("N")) }
            };
            launcher.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Stubs.Launcher.dll"));

            using (var process = Process.Start(launcher))
            {
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));

                Assert.Equal(0, process.ExitCode);
                Assert.Contains("show StartViewModel in StartView", output);
                Assert.Contains("on top: StartView", output);
            }
        }
    }
}
