using System;
using System.Collections.Generic;
using System.IO;
using DranoRio.Enumeration.Types;
using DranoRio.Models.Entities.Locations;
using DranoRio.Models.Entities.System;
using DranoRio.Models.Interfaces;
using DranoRio.Utils.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Entities.Account {
    [JsonConverter(typeof(Converters.BrandingConverter))]
    public class Branding : IOfflineItem {
        /// <summary>
        /// A new Branding starts with the built-in colours, resource images, an empty legal notice
        /// and public walks, so only fields present in stored data need overriding.
        /// </summary>
        public Branding(Profile profile, bool isDefault) {
            IsDefault = isDefault;
            Profile = profile;

            PrimaryColor = Colors.BLUE.ToSharedColor();
            SecondaryColor = Colors.GREEN.ToSharedColor();

            Logo = new Asset("res:dradenex");
            TitleImage = new Asset("res:dradenex_title_image");

            LegalNotice = string.Empty;
            HasPublicWalks = true;
        }

        public bool HasPublicWalks { get; set; }

        public global::System.Drawing.Color PrimaryColor { get; set; }

        public global::System.Drawing.Color SecondaryColor { get; set; }

        public Asset Logo { get; set; }
        public Asset TitleImage { get; set; }

        public Profile Profile { get; set; }

        public string LegalNotice { get; set; }

        public bool IsDefault { get; set; }

        public DateTime LastFetchedAt { get; set; }

        /// <summary>
        /// True when either image must still be fetched, that is, it is not a local asset.
        /// </summary>
        public bool HasRemoteAssets {
            get { return RemoteAssets.Count > 0; }
        }

        /// <summary>
        /// Built on each access from Logo and TitleImage; holds 0 to 2 entries, and the list is not
        /// stored.
        /// </summary>
        public List<IAsset> RemoteAssets {
            get {
                var remoteAssets = new List<IAsset>();

                if (!Logo.IsLocal) remoteAssets.Add(Logo);
                if (!TitleImage.IsLocal) remoteAssets.Add(TitleImage);

                return remoteAssets;
            }
        }

        /// <summary>
        /// Two brandings are equal when their profiles share a Uid, whatever their colours, assets
        /// or flags; GetHashCode uses the same key so hashed collections agree.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null) return false;

            var other = obj as Branding;

            return other != null && Profile.Uid == other.Profile.Uid;
        }

        public override int GetHashCode() {
            return Profile.Uid.GetHashCode();
        }
    }

    [JsonConverter(typeof(Converters.ProfileConverter))]
    public class Profile {
        public Profile(int uid, string name) {
            Uid = uid;
            Name = name;

            HasActiveBranding = false;
        }

        public int Uid { get; }

        public string Name { get; set; }

        public bool HasActiveBranding { get; set; }
    }
}

namespace DranoRio.Models.Converters {
    public sealed class AssetConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Asset).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            // A bare string token is the older saved format, where an asset was only its path, so
            // it becomes an Asset built from that string.
            if (reader.TokenType == JsonToken.String)
                // Used for the migration
                return new Asset(reader.Value.ToString());

            var jsonObj = JObject.Load(reader);

            var asset = new Asset {
                LocalPath = jsonObj["localPath"].Value<string>()
            };

            // Internal assets are written with only "localPath", so the remote URL and special
            // folder are read only for non-internal assets; reading them for internal ones would
            // index missing keys.
            if (!asset.IsInternal) {
                asset.RemoteUrl = jsonObj["remoteUrl"].Value<string>();
                // If the stored folder name does not parse, TryParse leaves the default enum value
                // and the asset still loads.
                Enum.TryParse(jsonObj["specialFolder"].Value<string>(), out Environment.SpecialFolder specialFolder);
                asset.SpecialFolder = specialFolder;
            }

            return asset;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var asset = value as Asset;
            
            writer.WriteStartObject();

            // This check must match the one in ReadJson, otherwise a saved asset could be read
            // back with fields missing or expected fields absent.
            if (!asset.IsInternal) {
                writer.WritePropertyName("remoteUrl");
                writer.WriteValue(asset.RemoteUrl);

                writer.WritePropertyName("specialFolder");
                writer.WriteValue(asset.SpecialFolder.ToString());
            }

            writer.WritePropertyName("localPath");
            writer.WriteValue(asset.LocalPath);
            
            writer.WriteEndObject();
        }
    }


public sealed class BrandingConverter : JsonConverter {
    public override bool CanConvert(Type objectType) {
        return typeof(Entities.Account.Branding).IsAssignableFrom(objectType);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
        JsonSerializer serializer) {
        var jsonObj = JObject.Load(reader);

        // The author profile is read first because the constructor needs it; "isDefault" is
        // optional and is false when absent, so data saved before the key existed still loads.
        var branding = new Entities.Account.Branding(
            jsonObj.SelectToken("author").ToObject<Entities.Account.Profile>(serializer),
            jsonObj.ContainsKey("isDefault") ? jsonObj.SelectToken("isDefault").Value<bool>() : false
        ) {
            LegalNotice = jsonObj["legalNotice"].Value<string>(),
            PrimaryColor = jsonObj.SelectToken("colors.primary").Value<string>().ToColor(),
            SecondaryColor = jsonObj.SelectToken("colors.secondary").Value<string>().ToColor(),
            HasPublicWalks = GetMigratedPublicWalksFieldValue(jsonObj)
        };

        // Logo and title image keep the built-in resource defaults from the constructor when the
        // key is null or empty. An object token is the current Asset format; a plain string is the
        // older path-only format.
        if (!jsonObj["logo"].IsNullOrEmpty())
            branding.Logo = jsonObj["logo"].Type == JTokenType.Object
                ? jsonObj["logo"].ToObject<Asset>(serializer)
                : new Asset(jsonObj["logo"].Value<string>());

        if (!jsonObj["titleImage"].IsNullOrEmpty())
            branding.TitleImage = jsonObj["titleImage"].Type == JTokenType.Object
                ? jsonObj["titleImage"].ToObject<Asset>(serializer)
                : new Asset(jsonObj["titleImage"].Value<string>());

        // The fetch time is optional in stored data; without it LastFetchedAt stays at DateTime's
        // default value.
        if (jsonObj.ContainsKey("lastFetchedAt")) {
            branding.LastFetchedAt = jsonObj["lastFetchedAt"].Value<DateTime>();
        }

        return branding;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
        var branding = value as Entities.Account.Branding;

        writer.WriteStartObject();

        writer.WritePropertyName("logo");
        serializer.Serialize(writer, branding.Logo);
        writer.WritePropertyName("titleImage");
        serializer.Serialize(writer, branding.TitleImage);

        writer.WritePropertyName("colors");
        writer.WriteStartObject();
        writer.WritePropertyName("primary");
        writer.WriteValue(branding.PrimaryColor.ToHex());
        writer.WritePropertyName("secondary");
        writer.WriteValue(branding.SecondaryColor.ToHex());
        writer.WriteEndObject();

        writer.WritePropertyName("isDefault");
        // Flags are written as the strings "true" and "false"; the readers convert them with
        // Value<bool>(), so both string and boolean tokens load.
        writer.WriteValue(branding.IsDefault ? "true" : "false");

        // Always written under the newer key "walksArePublic", so data saved here never falls back
        // to "publicWalks".
        writer.WritePropertyName("walksArePublic");
        writer.WriteValue(branding.HasPublicWalks ? "true" : "false");

        // ProfileConverter writes its own "author" property name, so no property name is written
        // here; writing one as well would produce invalid JSON.
        serializer.Serialize(writer, branding.Profile);

        writer.WritePropertyName("legalNotice");
        writer.WriteValue(branding.LegalNotice);

        writer.WritePropertyName("lastFetchedAt");
        writer.WriteValue(branding.LastFetchedAt);

        writer.WriteEndObject();
    }

    /// <summary>
    /// Reads the public-walks flag from "walksArePublic" when present, otherwise from the older
    /// integer field "publicWalks", where only 1 counts as true. If neither key exists the result
    /// is false, even though a fresh Branding defaults to true.
    /// </summary>
    private bool GetMigratedPublicWalksFieldValue(JObject item) {
        if (item.ContainsKey("walksArePublic")) return item["walksArePublic"].Value<bool>();

        return item.ContainsKey("publicWalks") && item["publicWalks"].Value<int>() == 1;
    }
}

    public sealed class CoordinateConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Coordinate).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // An empty "lat" or "lng" string means no coordinate, and null is returned. That is
            // the form WriteJson uses for a null coordinate.
            return string.IsNullOrEmpty(jsonObj["lat"].Value<string>()
                    ) || string.IsNullOrEmpty(jsonObj["lng"].Value<string>())
                ? null
                : new Coordinate {
                    Latitude = Double.Parse(jsonObj["lat"].Value<string>(), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.NumberFormatInfo.InvariantInfo),
                    Longitude = Double.Parse(jsonObj["lng"].Value<string>(), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.NumberFormatInfo.InvariantInfo)
                };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var coord = value as Coordinate;
            
            // The converter writes its own "coordinate" property name, so a caller must not write
            // one; LocationConverter relies on this.
            writer.WritePropertyName("coordinate");
            writer.WriteStartObject();
            
            writer.WritePropertyName("lat");
            // Invariant formatting matches the invariant parsing in ReadJson, so values written
            // under any device locale read back the same.
            writer.WriteValue(coord != null ? coord.Latitude.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) : "");
            writer.WritePropertyName("lng");
            writer.WriteValue(coord != null ? coord.Longitude.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) : "");
            
            writer.WriteEndObject();
        }
    }

    public sealed class ImageConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Image).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // "url" is the older format with a plain path, and "file" holds a full Asset object.
            // "url" wins if both keys exist, and an image with neither cannot be built.
            if (!jsonObj.ContainsKey("url") && !jsonObj.ContainsKey("file"))
                throw new NotSupportedException("Invalid JSON Format for image");

            return new Entities.Stations.Image(
                    jsonObj.ContainsKey("url")
                        ? new Asset(jsonObj["url"].Value<string>())
                        : jsonObj["file"].ToObject<Asset>(serializer)) {
                // A missing or null text field becomes an empty string, so later code never
                // receives null here.
                Title = jsonObj["title"].Value<string>() ?? string.Empty,
                Description = jsonObj["description"].Value<string>() ?? string.Empty,
                Copyright = jsonObj["copyright"].Value<string>() ?? string.Empty
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var image = value as Entities.Stations.Image;
            
            writer.WriteStartObject();

            // Always written as "file", so saved images use the object form on the next read.
            writer.WritePropertyName("file");
            serializer.Serialize(writer, image.File);
            writer.WritePropertyName("title");
            writer.WriteValue(image.Title);
            writer.WritePropertyName("description");
            writer.WriteValue(image.Description);
            writer.WritePropertyName("copyright");
            writer.WriteValue(image.Copyright);
            
            writer.WriteEndObject();
        }
    }

    public class LocationConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Locations.Location).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            return new Entities.Locations.Location(
                jsonObj["street"].Value<string>(),
                jsonObj["plz"].Value<string>(),
                jsonObj["city"].Value<string>(),
                jsonObj["country"].Value<string>(),
                jsonObj.ContainsKey("coordinate")
                    ? jsonObj.SelectToken("coordinate").ToObject<Coordinate>(serializer)
                    : null
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var location = value as Entities.Locations.Location;
            
            // Like the other nested converters, this one writes its own "location" property name,
            // so the caller writes only the value.
            writer.WritePropertyName("location");
            writer.WriteStartObject();
            
            writer.WritePropertyName("street");
            writer.WriteValue(location.Street);
            writer.WritePropertyName("plz");
            writer.WriteValue(location.Plz);
            writer.WritePropertyName("city");
            writer.WriteValue(location.City);
            writer.WritePropertyName("country");
            writer.WriteValue(location.Country);

            if (location.Coordinate != null)
                serializer.Serialize(writer, location.Coordinate);

            writer.WriteEndObject();
        }
    }

    public sealed class MediaConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Media).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            var media = new Entities.Stations.Media {
                Images = jsonObj.SelectToken("images").ToObject<List<Entities.Stations.Image>>(serializer),
                Videos = jsonObj.SelectToken("videos").ToObject<List<Asset>>(serializer)
            };

            // Audio may be missing, a plain path string from the older format, or an Asset object;
            // when it is missing, Audio keeps the value Media starts with.
            if (!jsonObj["audio"].IsNullOrEmpty())
                media.Audio = jsonObj["audio"].Type == JTokenType.Object
                    ? jsonObj["audio"].ToObject<Asset>(serializer)
                    : new Asset(jsonObj["audio"].Value<string>());

            return media;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var media = value as Entities.Stations.Media;
            
            // Writes its own "media" property name; StationTranslationConverter relies on that and
            // writes none itself.
            writer.WritePropertyName("media");
            writer.WriteStartObject();

            writer.WritePropertyName("images");
            writer.WriteStartArray();
            foreach (var image in media.Images) {
                serializer.Serialize(writer, image);
            }
            writer.WriteEndArray();

            writer.WritePropertyName("audio");
            serializer.Serialize(writer, media.Audio);

            writer.WritePropertyName("videos");
            writer.WriteStartArray();
            foreach (var videoAsset in media.Videos) {
                serializer.Serialize(writer, videoAsset);
            }
            writer.WriteEndArray();
                
            writer.WriteEndObject();
        }
    }

    public sealed class ProfileConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Account.Profile).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);
            // Uid comes from "id". "hasActiveBranding" is absent in older data and then reads as
            // false.
            return new Entities.Account.Profile(jsonObj["id"].Value<int>(), jsonObj["name"].Value<string>()) {
                HasActiveBranding = GetMigratedHasActiveBrandingFieldValue(jsonObj)
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var profile = value as Entities.Account.Profile;
            
            // The "author" property name is written here, which is why BrandingConverter and
            // StationConverter call Serialize without writing one.
            writer.WritePropertyName("author");
            writer.WriteStartObject();
            writer.WritePropertyName("id");
            writer.WriteValue(profile.Uid);
            writer.WritePropertyName("name");
            writer.WriteValue(profile.Name);
            writer.WritePropertyName("hasActiveBranding");
            writer.WriteValue(profile.HasActiveBranding ? "true" : "false");
            writer.WriteEndObject();
        }

        private bool GetMigratedHasActiveBrandingFieldValue(JObject item) {
            return item.ContainsKey("hasActiveBranding") && item["hasActiveBranding"].Value<bool>();
        }
    }

    public sealed class StationConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Station).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // Translation and navigation are required; author is optional and stays null when the
            // key is absent, matching WriteJson, which skips a null author.
            return new Entities.Stations.Station(jsonObj["id"].Value<int>(),
                jsonObj.SelectToken("translation").ToObject<Entities.Stations.Translation>(serializer),
                jsonObj.SelectToken("navigation").ToObject<Entities.Stations.Locations.Navigation>(serializer)) {
                Author = jsonObj.ContainsKey("author") ? jsonObj.SelectToken("author").ToObject<Entities.Account.Profile>(serializer) : null,
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var station = value as Entities.Stations.Station;
            
            writer.WriteStartObject();

            writer.WritePropertyName("id");
            writer.WriteValue(station.Uid);

            // NavigationConverter writes its own "navigation" property name, so none is written
            // before this call.
            serializer.Serialize(writer, station.Navigation);
            
            writer.WritePropertyName("translation");
            serializer.Serialize(writer, station.Translation);
            
            if (station.Author != null)
                serializer.Serialize(writer, station.Author);
            
            writer.WriteEndObject();
        }
    }

    public sealed class StationNavigationConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Locations.Navigation).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // Both "location" and "settings" are read by their property names, matching the names
            // the nested converters write, so the order of the keys in stored JSON does not
            // matter.
            return new Entities.Stations.Locations.Navigation(
                jsonObj.SelectToken("location").ToObject<Entities.Locations.Location>(serializer),
                jsonObj.SelectToken("settings").ToObject<Entities.Stations.Locations.Settings>(serializer)
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var navigation = value as Entities.Stations.Locations.Navigation;

            writer.WritePropertyName("navigation");
            writer.WriteStartObject();
            serializer.Serialize(writer, navigation.Settings);
            serializer.Serialize(writer, navigation.Location);
            writer.WriteEndObject();
        }
    }

    public sealed class StationNavigationSettingsConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Locations.Settings).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // The settings are built with two arguments, the navigation flag and the radius in
            // that order.
            return new Entities.Stations.Locations.Settings(
                jsonObj["isNavigationEnabled"].Value<bool>(),
                jsonObj["radius"].Value<int>()
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var settings = value as Entities.Stations.Locations.Settings;

            writer.WritePropertyName("settings");
            writer.WriteStartObject();
            
            writer.WritePropertyName("isNavigationEnabled");
            writer.WriteValue(settings.IsNavigationEnabled ? "true" : "false");
            
            writer.WritePropertyName("radius");
            writer.WriteValue(settings.Radius);
            
            writer.WriteEndObject();
        }
    }

    public sealed class StationTranslationConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Translation).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // Title and description are trimmed when loaded, so surrounding whitespace is never
            // kept in memory; a missing title or description key fails here.
            return new Entities.Stations.Translation(jsonObj["language"].Value<string>()) {
                Title = jsonObj["title"].Value<string>().Trim(),
                Description = jsonObj["description"].Value<string>().Trim(),
                Media = jsonObj.SelectToken("media").ToObject<Entities.Stations.Media>(serializer)
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var translation = value as Entities.Stations.Translation;

            writer.WriteStartObject();

            writer.WritePropertyName("language");
            writer.WriteValue(translation.Locale);
            
            writer.WritePropertyName("title");
            writer.WriteValue(translation.Title);
            
            writer.WritePropertyName("description");
            writer.WriteValue(translation.Description);

            serializer.Serialize(writer, translation.Media);

            writer.WriteEndObject();
        }
    }

    public sealed class UpdateConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Update).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // Stored times are converted to UTC, so an update time written in local time compares
            // with UTC times as expected.
            return new Update(
                jsonObj["isUpdateRequired"].Value<bool>(),
                jsonObj["lastUpdatedAt"].Value<DateTime>().ToUniversalTime()
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var update = value as Update;
            
            writer.WriteStartObject();
            
            writer.WritePropertyName("isUpdateRequired");
            // IsAvailable is stored under "isUpdateRequired", the key ReadJson reads it from.
            writer.WriteValue(update.IsAvailable ? "true" : "false");
            
            writer.WritePropertyName("lastUpdatedAt");
            writer.WriteValue(update.LastUpdatedAt);
            
            writer.WriteEndObject();
        }
    }

}
