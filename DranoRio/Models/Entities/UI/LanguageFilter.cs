/*
 * Lists every Language enum value as a localized name in Source and keeps the selected positions
 * in Filter. The selection is persisted as a list of locale strings under the language filter's
 * storage key. The constructor rebuilds Filter from that list, and AddFilter and RemoveFilter
 * change both lists and write the whole list back.
 */
using Acr.Settings;
using DranoRio.Enumeration;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Models.Interfaces;
using DranoRio.Utils.Extensions;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Text;
using DranoRio.Enumeration.Enums;

namespace DranoRio.Models.Entities.UI
{
    public class LanguageFilter : ISelectableFilter
    {
        private readonly List<string> _selectedLocale;
        private readonly Language[] _items;

        public string[] Source { get; }
        public List<int> Filter { get; }
        /// <summary>
        /// Names follow Filter's order: enum order after construction, selection order afterwards.
        /// With nothing selected, it shows the localized AllLanguages text.
        /// </summary>
        public string Preview
        {
            get
            {
                var preview = new StringBuilder();
                foreach (var item in Filter)
                {
                    if (preview.Length > 0)
                        preview.Append(", ");
                    preview.Append(Source[item]);
                }
                if (preview.Length <= 0)
                    return "AllLanguages".Localize("Language", "");
                return preview.ToString();
            }
        }
        public LanguageFilter()
        {
            _items = (Language[])Enum.GetValues(typeof(Language));
            var settings = Mvx.IoCProvider.Resolve<ISettings>();
            _selectedLocale = settings.Get(Enums.Filter.FILTER_LANGUAGE.GetAttribute<SettingAttribute>().StorageKey, new List<string>());
            Source = new string[_items.Length];
            Filter = new List<int>();
            for (int i = 0; i < _items.Length; i++)
            {
                var locale = _items[i].GetAttribute<LocaleAttribute>().Value;
                Source[i] = locale.Localize("", "Language");
                // Example: if the stored list holds the third enum value's locale, Filter becomes
                // [2] and Preview shows Source[2].
                if (_selectedLocale.IndexOf(locale) != -1)
                    Filter.Add(i);
            }
        }
        /// <summary>
        /// There is no duplicate check: adding a selected position again stores it twice in both
        /// lists.
        /// </summary>
        public void AddFilter(int position)
        {
            Filter.Add(position);
            _selectedLocale.Add(_items[position].GetAttribute<LocaleAttribute>().Value);
            Mvx.IoCProvider.Resolve<ISettings>().Set(Enums.Filter.FILTER_LANGUAGE.GetAttribute<SettingAttribute>().StorageKey, _selectedLocale);
        }
        public void RemoveFilter(int position)
        {
            // List<int>.Remove drops the first element equal to position, not the element at that
            // index; an absent value changes nothing.
            Filter.Remove(position);
            _selectedLocale.Remove(_items[position].GetAttribute<LocaleAttribute>().Value);
            Mvx.IoCProvider.Resolve<ISettings>().Set(Enums.Filter.FILTER_LANGUAGE.GetAttribute<SettingAttribute>().StorageKey, _selectedLocale);
        }
        public override string ToString() => string.Join(",", _selectedLocale);
    }
}
