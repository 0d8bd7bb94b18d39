/*
 * Reads stored walks and brandings back from their data.json files: each walk method loads the
 * file of one walk language and picks the translation, stations or author token out of the JSON,
 * or maps the whole file to a Walk. LoadAll goes through the WALKS storage folder to list every
 * stored language together with its update flag. Paths come from the resolver, update checks from
 * the availability service, and file reads from the file storage service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Walks;
using Translation = DranoRio.Models.Entities.Walks.Translation;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.UI.Offline;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Utils.Exceptions.HttpRequest;
using Newtonsoft.Json.Linq;


namespace DranoRio.Services.Implementations.Offline
{
    public class OfflineService : IOfflineService
    {
        protected IFileStorageService FileStorageService { get; }
        protected IOfflineResolverService OfflineResolverService { get; }
        protected IOfflineAvaibilityService OfflineAvaibilityService { get; }

        public OfflineService(IOfflineAvaibilityService offlineAvaibilityService,
            IOfflineResolverService offlineResolverService,
            IFileStorageService fileStorageService)
        {
            FileStorageService = fileStorageService;

            OfflineResolverService = offlineResolverService;
            OfflineAvaibilityService = offlineAvaibilityService;
        }

        /// <summary>
        /// Each token loader reads and parses the whole walk file again, so loading translation,
        /// stations and author separately costs three reads.
        /// </summary>
        public async Task<Translation> LoadWalkTranslationAsync(int walkId, string lang)
        {
            var jsonWalk = await LoadOfflineData(walkId, lang);

            return jsonWalk
                .SelectToken("translation")
                .ToObject<Translation>();
        }

        public async Task<List<Station>> LoadWalkStationsAsync(int walkId, string lang)
        {
            var jsonWalk = await LoadOfflineData(walkId, lang);

            return jsonWalk
                .SelectToken("stations")
                .ToObject<List<Station>>();
        }

        public async Task<Walk> LoadWalkAsync(int walkId, string lang, bool includeStations = false, int? conflictBrandingId = null, string tmpPrefix = null)
        {
            Walk walk;
            // A temporary prefix selects a "{prefix}_{lang}" folder, e.g. prefix "tmp" with "de"
            // reads root/walkId/tmp_de/data.json.
            var langFolder = string.IsNullOrEmpty(tmpPrefix) ? lang : $"{tmpPrefix}_{lang}";

            if (includeStations)
            {
                // With stations wanted, the whole file maps straight to a Walk through the file
                // storage service.
                walk = await FileStorageService.ReadEntityAsync<Walk>(OfflineResolverService.LocalFilePath(Storage.WALKS, walkId, langFolder, true));
            }
            else
            {
                var jsonWalk = await LoadOfflineData(walkId, langFolder);
                // Removing the parent property of the stations token drops the whole "stations"
                // entry, so the Walk is mapped without its stations.
                jsonWalk.SelectToken("stations").Parent.Remove();

                walk = jsonWalk.ToObject<Walk>();
            }
            
            // restrict response if stored walk doesnt belongs to the profile
            if (walk.Author.HasActiveBranding && conflictBrandingId != null && walk.Author.Uid != conflictBrandingId)
            {
                // The check runs only when a branding id is given and the author has an active
                // branding; e.g. an author with uid 5 against requested branding 7 throws carrying
                // 5.
                throw new HttpConflictException(walk.Author.Uid, "The requested resource is located in another branding");
            }

            return walk;
        }

        public async Task<Profile> LoadWalkAuthorAsync(int walkId, string lang)
        {
            var jsonWalk = await LoadOfflineData(walkId, lang);

            return jsonWalk
                .SelectToken("author")
                .ToObject<Profile>();
        }

        public async Task<Branding> LoadBrandingAsync(int brandingId, string tmpPrefix = null)
        {
            // Brandings have no language folder; a prefix gives a "{prefix}_{brandingId}" folder
            // in place of the plain id folder.
            return await FileStorageService.ReadEntityAsync<Branding>(
                OfflineResolverService.LocalFilePath(Storage.BRANDINGS, string.IsNullOrEmpty(tmpPrefix) ? brandingId.ToString() : $"{tmpPrefix}_{brandingId}", null, true));
        }

        public async Task<List<OfflineManagerItem>> LoadAll()
        {
            var offlineData = new List<OfflineManagerItem>();

            if (Directory.Exists(OfflineResolverService.RootPath(Storage.WALKS, true)))
            {
                var walkFolders = Directory.GetDirectories(OfflineResolverService.RootPath(Storage.WALKS, true));
                foreach (var walkFolder in walkFolders)
                {
                    // Folders whose names are not whole numbers are not walks and are skipped.
                    if (int.TryParse(new DirectoryInfo(walkFolder).Name, out var walkUid))
                    {
                        var translationFolders = Directory.GetDirectories(OfflineResolverService.LocalPath(Storage.WALKS, walkUid, null, true));
                        foreach (var translationFolder in translationFolders)
                        {
                            var lang = new DirectoryInfo(translationFolder).Name;

                            // A temporary "{prefix}_{locale}" folder of a store in progress or
                            // left over is no stored language.
                            if (lang.Contains('_'))
                            {
                                continue;
                            }

                            var translation = await LoadWalkTranslationAsync(walkUid, lang);

                            // The update flag is looked up by the locale stored in the
                            // translation, not by the folder name.
                            offlineData.Add(new OfflineManagerItem(walkUid, translation, OfflineAvaibilityService.IsUpdateAvailable(walkUid, translation.Locale)));
                        }
                    }
                }
            }

            return offlineData;
        }

        private async Task<JObject> LoadOfflineData(int walkId, string lang)
        {
            // Reads the absolute root/walkId/lang/data.json path; content that is not a JSON
            // object makes JObject.Parse throw.
            var walkFilePath = OfflineResolverService.LocalFilePath(Storage.WALKS, walkId, lang, true);

            var walkFileContent = await FileStorageService.ReadFileAsync(walkFilePath);

            return JObject.Parse(walkFileContent);
        }
    }
}
