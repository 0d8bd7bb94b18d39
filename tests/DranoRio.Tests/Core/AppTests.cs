using System.Linq;
using System.Threading.Tasks;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Main;
using DranoRio.ViewModels.Search;
using Xunit;

namespace DranoRio.Tests.Core
{
    [Collection("App")]
    public class AppTests
    {
        private readonly AppFixture _app;

        public AppTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public async Task The_app_start_shows_the_start_screen()
        {
            await _app.Setup.StartAsync();

            Assert.IsType<StartViewModel>(_app.Setup.Shown.First());
        }

        [Theory]
        [InlineData("dradenex://open?walk=12")]
        [InlineData("https://www.city-tours.example/app/open?walk=12")]
        public async Task A_link_launch_opens_the_scanner_with_the_links_query(string link)
        {
            await _app.Setup.StartAsync();
            var start = (StartViewModel)_app.Setup.Shown.First();

            start.LaunchCommand.Execute(link);
            await start.LaunchTask.Task;

            var scanner = Assert.IsType<ScannerViewModel>(_app.Setup.Shown.Last());
            Assert.Equal("https://www.tourguide.example/app/open?walk=12", scanner.InitMetaValue);
        }

        [Theory]
        [InlineData("Cancel", "", "", "Abbrechen")]
        [InlineData("NoConnectionTitle", "", "NetworkService", "Keine Internetverbindung")]
        [InlineData("NoConnectionTitle", "NetworkService", "", "Keine Internetverbindung")]
        [InlineData("NoSuchText", "", "StartViewModel", "NoSuchText")]
        public void Localize_reads_the_key_joined_from_its_parts_or_falls_back_to_the_name(string name, string containing, string source, string text)
        {
            Assert.Equal(text, name.Localize(containing, source));
        }

        [Fact]
        public void Localize_fills_in_the_format_arguments()
        {
            Assert.Equal("Entfernung: 2 km", "DistanceAccessibility".Localize("", "NavigateViewModel", "2 km"));
        }
    }
}
