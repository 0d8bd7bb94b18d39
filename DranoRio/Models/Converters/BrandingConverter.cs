/*
 * Converts Branding to and from JSON. ReadJson loads the whole object and builds the branding from
 * its author profile and isDefault flag. It then fills in the legal notice, the colours, the
 * public-walks flag, the logo and title image, and the last fetch time. Older forms are accepted:
 * images given as plain strings, and the public-walks flag stored as publicWalks. WriteJson emits
 * the newer form, with colours as hex strings under a nested colors object.
 */
using System;
using DranoRio.Models.Entities.System;
using DranoRio.Utils.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
public sealed class BrandingConverter : JsonConverter {
    public override bool CanConvert(Type objectType) {
        return typeof(Entities.Account.Branding).IsAssignableFrom(objectType);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
        JsonSerializer serializer) {
        var jsonObj = JObject.Load(reader);

        // author and isDefault go to the constructor; isDefault is optional and counts as false
        // when absent.
        var branding = new Entities.Account.Branding(
            jsonObj.SelectToken("author").ToObject<Entities.Account.Profile>(serializer),
            jsonObj.ContainsKey("isDefault") ? jsonObj.SelectToken("isDefault").Value<bool>() : false
        ) {
            LegalNotice = jsonObj["legalNotice"].Value<string>(),
            PrimaryColor = jsonObj.SelectToken("colors.primary").Value<string>().ToColor(),
            SecondaryColor = jsonObj.SelectToken("colors.secondary").Value<string>().ToColor(),
            HasPublicWalks = GetMigratedPublicWalksFieldValue(jsonObj)
        };

        // logo may be an Asset object or a plain string, which is wrapped with the single-string
        // Asset constructor; when IsNullOrEmpty holds, Logo keeps what the constructor gave it.
        if (!jsonObj["logo"].IsNullOrEmpty())
            branding.Logo = jsonObj["logo"].Type == JTokenType.Object
                ? jsonObj["logo"].ToObject<Asset>(serializer)
                : new Asset(jsonObj["logo"].Value<string>());

        // Same two accepted forms as logo, applied to the title image.
        if (!jsonObj["titleImage"].IsNullOrEmpty())
            branding.TitleImage = jsonObj["titleImage"].Type == JTokenType.Object
                ? jsonObj["titleImage"].ToObject<Asset>(serializer)
                : new Asset(jsonObj["titleImage"].Value<string>());

        // lastFetchedAt is optional, so brandings stored without it still load, while WriteJson
        // always writes it.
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

        // Colours are written as hex through ToHex under colors.primary and colors.secondary, the
        // same paths ReadJson reads back with ToColor.
        writer.WritePropertyName("colors");
        writer.WriteStartObject();
        writer.WritePropertyName("primary");
        writer.WriteValue(branding.PrimaryColor.ToHex());
        writer.WritePropertyName("secondary");
        writer.WriteValue(branding.SecondaryColor.ToHex());
        writer.WriteEndObject();

        // The flag is written as the string "true" or "false" rather than a JSON boolean;
        // Value<bool> on the read side converts the string.
        writer.WritePropertyName("isDefault");
        writer.WriteValue(branding.IsDefault ? "true" : "false");

        // Only the walksArePublic name is written, so once saved again a branding no longer
        // depends on the publicWalks fallback.
        writer.WritePropertyName("walksArePublic");
        writer.WriteValue(branding.HasPublicWalks ? "true" : "false");

        serializer.Serialize(writer, branding.Profile);

        writer.WritePropertyName("legalNotice");
        writer.WriteValue(branding.LegalNotice);

        writer.WritePropertyName("lastFetchedAt");
        writer.WriteValue(branding.LastFetchedAt);

        writer.WriteEndObject();
    }

    /// <summary>
    /// Prefers walksArePublic; otherwise publicWalks equal to 1 means true. Example:
    /// {"publicWalks": 1} gives true, while {"publicWalks": 0} or an object with neither key gives
    /// false.
    /// </summary>
    private bool GetMigratedPublicWalksFieldValue(JObject item) {
        if (item.ContainsKey("walksArePublic")) return item["walksArePublic"].Value<bool>();

        return item.ContainsKey("publicWalks") && item["publicWalks"].Value<int>() == 1;
    }
}
}
