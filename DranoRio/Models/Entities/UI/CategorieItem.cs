/*
 * Shows one walk category with a search toggle persisted in settings. The key is built from the
 * category filter's storage key and the category's integer value. The flag is stored as the string
 * "true" or "false" and defaults to "true".
 */
using Acr.Settings;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Utils.Extensions;
using MvvmCross;
using MvvmCross.ViewModels;
using DranoRio.Enumeration.Enums;

namespace DranoRio.Models.Entities.UI
{
    public sealed class CategorieItem : MvxNotifyPropertyChanged
    {
        private WalkCategorie _categorie;
        private bool _isSearchEnabled;
        public WalkCategorie Categorie
        {
            get => _categorie;
            private set
            {
                _categorie = value; 
                RaisePropertyChanged(() => Categorie);
                RaisePropertyChanged(() => Title);
            }
        }
        public string Title => ToString().Localize("", "WalkCategorie");
        public bool IsSearchEnabled
        {
            get => _isSearchEnabled;
            set
            {
                _isSearchEnabled = value;
                // Writes only when the new value differs from the stored one; bool.Parse throws if
                // the stored string is neither true nor false.
                if (bool.Parse(Mvx.IoCProvider.Resolve<Acr.Settings.ISettings>().Get<string>(ToString(), "true")) != _isSearchEnabled)
                    Mvx.IoCProvider.Resolve<Acr.Settings.ISettings>().Set<string>(ToString(), _isSearchEnabled ? "true" : "false");
                RaisePropertyChanged(() => IsSearchEnabled);
            }
        }
        public CategorieItem(WalkCategorie categorie)
        {
            // Categorie must be set first, because ToString, and so the settings key, depends on
            // it.
            Categorie = categorie;
            IsSearchEnabled = bool.Parse(Mvx.IoCProvider.Resolve<Acr.Settings.ISettings>().Get<string>(ToString(), "true"));
        }
        public override string ToString() => string.Format(Filter.CATEGORIE.GetAttribute<SettingAttribute>().StorageKey, (int)Categorie);
    }
}
