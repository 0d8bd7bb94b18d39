using System.Collections.Generic;
using System.Collections.ObjectModel;
using DranoRio.Models.Converters;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Interfaces;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Walks
{
    /// <summary>
    /// Walk with its translations and stations; identity is its Uid only.
    /// </summary>
    [JsonConverter(typeof(WalkConverter))]
    public class Walk : MvxNotifyPropertyChanged, IOfflineItem, IMapLocation
    {
        private bool _isFavourite;

        public Walk(int uid, Translation translation, Locations.Navigation navigation)
        {
            Uid = uid;
            Translation = translation;
            Navigation = navigation;
        }

        public int Uid { get; }
        public string Slug { get; set; }
        public Profile Author { get; set; }
        public Translation Translation { get; set; }
        Models.Entities.Translations.Translation IMapLocation.Translation => Translation;
        public List<Translation> Translations { get; set; }
        public Locations.Navigation Navigation { get; set; }
        Models.Entities.Locations.Navigation IMapLocation.Navigation => Navigation;

        /// <summary>
        /// The stations live in Navigation, so a list set here is the one GetStationById searches
        /// right after.
        /// </summary>
        public ObservableCollection<Station> Stations
        {
            get => Navigation.Stations;
            set => Navigation.Stations = value;
        }

        /// <summary>
        /// Not part of the walk's data: set from the favourites list each time a walk is read.
        /// </summary>
        public bool IsFavourite
        {
            get => _isFavourite;
            set => SetProperty(ref _isFavourite, value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var walk = obj as Walk;

            return walk != null && Uid == walk.Uid;
        }

        public override int GetHashCode()
        {
            return Uid.GetHashCode();
        }
    }
}
