/*
 * Tile data with a fixed title, subtitle, icon URL and action; only Background can change
 * afterwards, and that change raises a property notification.
 */
using MvvmCross.ViewModels;
using System.Drawing;
using System.Windows.Input;

namespace DranoRio.Models.Entities.UI
{
    public class MetroItem : MvxNotifyPropertyChanged
    {
        private Color _background;
        /// <summary>
        /// Chains to the shorter constructor, then sets Background; the shorter constructor alone
        /// leaves the default Color.
        /// </summary>
        public MetroItem(string title, string iconUrl, ICommand actionLink, string subTitle, Color background) : this(title, iconUrl, actionLink, subTitle)
        {
            Background = background;
        }
        public MetroItem(string title, string iconUrl, ICommand actionLink = null, string subTitle = null)
        {
            Title = title;
            SubTitle = subTitle;
            IconUrl = iconUrl;
            ActionLink = actionLink;
        }
        public Color Background { get => _background; set => SetProperty(ref _background, value); }
        public string Title { get; }
        public string SubTitle { get; }
        public string IconUrl { get; }
        public ICommand ActionLink { get; }
    }
}
