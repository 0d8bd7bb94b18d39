/*
 * Feeds hand-built backend JSON for a walk and its stations through Json.NET and checks how the
 * walk models read it, write it and derive state from it. Station and Walk build the text: Walk
 * embeds any station list given and leaves the stations property out when passed null, and both
 * reuse Location. Most tests deserialize into Walk and inspect the result; the first also
 * serializes and reads the copy again, and the last three read a single station or translation,
 * including two stored forms of a preview.
 */
using System.Linq;
using DranoRio.Models.Entities.Walks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DranoRio.Tests.Core
{
    public class WalkJsonTests
    {
        /// <summary>
        /// Coordinates are quoted strings here; the round-trip test expects the latitude back as
        /// the number 48.137.
        /// </summary>
        private const string Location = "{\"street\":\"Marktplatz 1\",\"plz\":\"80331\",\"city\":\"München\",\"country\":\"DE\",\"coordinate\":{\"lat\":\"48.137\",\"lng\":\"11.575\"}}";

        /// <summary>
        /// The title carries a space on each side, which the reader is expected to trim; the media
        /// URLs contain the id, so each station's files differ.
        /// </summary>
        private static string Station(int id, bool isNavigationEnabled) =>
            "{\"id\":" + id + ",\"navigation\":{\"settings\":{\"isNavigationEnabled\":" + (isNavigationEnabled ? "true" : "false") + ",\"radius\":25},\"location\":" + Location + "}," +
            "\"translation\":{\"language\":\"de\",\"title\":\" Rathaus \",\"description\":\"Altes Rathaus\"," +
            "\"media\":{\"images\":[{\"url\":\"http://127.0.0.1/media/" + id + ".jpg\",\"title\":null,\"description\":null,\"copyright\":\"city\"}],\"audio\":\"http://127.0.0.1/media/" + id + ".mp3\",\"videos\":[]}}}";

        /// <summary>
        /// isFixedOrderEnabled is sent as the string "false" while the other flags are JSON
        /// booleans, and stationCount says 2 whatever list is appended; the second translation has
        /// a null preview and no website.
        /// </summary>
        private static string Walk(string stations) =>
            "{\"id\":7,\"slug\":\"old-town\"," +
            "\"translation\":{\"language\":\"de\",\"title\":\"Altstadt\",\"description\":\"Rundgang\",\"preview\":\"http://127.0.0.1/media/walk7.jpg\",\"website\":\"http://127.0.0.1/old-town\"}," +
            "\"translations\":[{\"language\":\"de\",\"title\":\"Altstadt\",\"description\":\"Rundgang\",\"preview\":\"http://127.0.0.1/media/walk7.jpg\"},{\"language\":\"en\",\"title\":\"Old town\",\"description\":\"Tour\",\"preview\":null}]," +
            "\"navigation\":{\"settings\":{\"isNavigationEnabled\":true,\"isFixedOrderEnabled\":\"false\",\"isFixedEntryEnabled\":true},\"location\":" + Location + ",\"stationCount\":2}," +
            "\"author\":{\"id\":3,\"name\":\"City\",\"hasActiveBranding\":true}" +
            (stations == null ? "" : ",\"stations\":" + stations) + "}";

        [Fact]
        public void Walk_from_the_backend_is_read_and_written_back()
        {
            // Two stations: 11 can be navigated and 12 cannot.
            var walk = JsonConvert.DeserializeObject<Walk>(Walk("[" + Station(11, true) + "," + Station(12, false) + "]"));

            var json = JsonConvert.SerializeObject(walk);
            var read = JsonConvert.DeserializeObject<Walk>(json);

            // The same checks run on the walk read from the backend form and on the copy read from
            // its own serialized form, so anything lost or renamed on writing fails here.
            foreach (var w in new[] { walk, read })
            {
                Assert.Equal(7, w.Uid);
                Assert.Equal("old-town", w.Slug);
                Assert.Equal("de", w.Translation.Locale);
                Assert.Equal("http://127.0.0.1/old-town", w.Translation.Website);
                Assert.Null(w.Translation.Facebook);
                Assert.Equal("http://127.0.0.1/media/walk7.jpg", w.Translation.Preview.RemoteUrl);
                Assert.Equal(new[] { "de", "en" }, w.Translations.Select(t => t.Locale));
                Assert.Null(w.Translations[1].Preview);
                Assert.Equal(3, w.Author.Uid);
                Assert.True(w.Author.HasActiveBranding);
                Assert.True(w.Navigation.Settings.IsNavigationEnabled);
                // The string "false" must come back as a bool.
                Assert.False(w.Navigation.Settings.IsFixedOrderEnabled);
                Assert.True(w.Navigation.Settings.IsFixedEntryEnabled);
                Assert.Equal(2, w.Navigation.StationCount);
                // Formatting with the invariant culture keeps a dot as the decimal separator
                // whatever the device culture is.
                Assert.Equal("48.137", w.Navigation.Location.Coordinate.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
                Assert.Equal(new[] { 11, 12 }, w.Stations.Select(s => s.Uid));
                // Same, not Equal: the lookup must return the instance held in Stations.
                Assert.Same(w.Stations[1], w.Navigation.GetStationById(12));
                Assert.Equal("Rathaus", w.Stations[0].Translation.Title);
            }
        }

        [Fact]
        public void Walk_without_stations_is_written_with_an_empty_stations_property()
        {
            var walk = JsonConvert.DeserializeObject<Walk>(Walk(null));

            var json = JObject.Parse(JsonConvert.SerializeObject(walk));

            // Were the property left out, the indexer would give null and Assert.Empty would
            // throw, failing the test.
            Assert.Empty((JArray)json["stations"]);
            Assert.Empty(walk.Stations);
            Assert.Empty(walk.Navigation.DisabledStations);
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("[]", true)]
        [InlineData("[S12]", false)]
        [InlineData("[S11,S12]", true)]
        public void Loaded_stations_switch_navigation_off_only_when_none_is_navigable(string stations, bool isNavigationEnabled)
        {
            // S11 and S12 are replaced by the station texts; a null row stays null, so the walk
            // has no stations property. Traced: [S12] holds only a station with navigation off, so
            // the walk's true flag turns false; [S11,S12] has one navigable station and keeps it
            // true.
            var walk = JsonConvert.DeserializeObject<Walk>(Walk(stations?.Replace("S11", Station(11, true)).Replace("S12", Station(12, false))));

            Assert.Equal(isNavigationEnabled, walk.Navigation.Settings.IsNavigationEnabled);
        }

        /// <summary>
        /// The walk says 2 stations but only one is loaded: without navigation it is done once
        /// every loaded station is viewed, as with navigation.
        /// </summary>
        [Fact]
        public void A_walk_without_navigation_is_completed_when_its_loaded_stations_are_viewed()
        {
            // Only station 12 is loaded, so by the theory above navigation is switched off, while
            // stationCount still says 2.
            var walk = JsonConvert.DeserializeObject<Walk>(Walk("[" + Station(12, false) + "]"));
            Assert.False(walk.Navigation.IsCompleted);

            walk.Stations[0].IsViewed = true;

            Assert.True(walk.Navigation.IsCompleted);
        }

        [Fact]
        public void A_station_without_images_has_no_preview()
        {
            var station = JObject.Parse(Station(12, false));
            // Only the image list is emptied; the audio and the rest of the station stay as built.
            station["translation"]["media"]["images"] = new JArray();

            Assert.Null(station.ToObject<DranoRio.Models.Entities.Stations.Station>().Translation.Preview);
        }

        [Fact]
        public void Walk_translation_reads_a_stored_preview_asset()
        {
            // The stored form keeps the preview as an object of remote URL, special folder and
            // local path instead of a URL string; specialFolder names a member of
            // Environment.SpecialFolder.
            var json = "{\"language\":\"en\",\"title\":\"Old town\",\"description\":\"Tour\"," +
                "\"preview\":{\"remoteUrl\":\"http://127.0.0.1/media/walk7.jpg\",\"specialFolder\":\"LocalApplicationData\",\"localPath\":\"walks/7/en\"}}";

            var translation = JsonConvert.DeserializeObject<Translation>(json);

            Assert.Equal("walks/7/en", translation.Preview.LocalPath);
            Assert.Equal(System.Environment.SpecialFolder.LocalApplicationData, translation.Preview.SpecialFolder);
        }

        /// <summary>A preview saved as a bare local path, the older format, resolves to that file.</summary>
        [Fact]
        public void Walk_translation_reads_a_preview_saved_as_a_local_path()
        {
            // GetTempFileName creates an empty file, so the path exists while Resource is read; it
            // is deleted before the assertion, so a failing check still leaves no file behind.
            var file = System.IO.Path.GetTempFileName();
            // JsonConvert.ToString turns the path into a quoted JSON string with backslashes
            // escaped.
            var json = "{\"language\":\"en\",\"title\":\"Old town\",\"description\":\"Tour\",\"preview\":" + JsonConvert.ToString(file) + "}";

            var preview = JsonConvert.DeserializeObject<Translation>(json).Preview;
            var resource = preview.Resource;
            System.IO.File.Delete(file);

            Assert.Equal(file, resource);
        }
    }
}
