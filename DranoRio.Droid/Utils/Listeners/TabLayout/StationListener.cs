using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Messages;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Droid.Utils.Listeners.TabLayout
{
    /// <summary>
    /// Turns a tap on a station tab into a StationViewChangeRequestMessage for the tab's tag
    /// (MvxTabLayout tags each tab with its TabItem.Tag), and remembers the tab to go back to.
    /// </summary>
    public class StationListener : Java.Lang.Object, Google.Android.Material.Tabs.TabLayout.IOnTabSelectedListener
    {
        /// <summary>
        /// The last selected tab other than audio. Audio plays over the current tab, so when it
        /// closes, StationView reselects this one.
        /// </summary>
        public StationViewTabBarItem CurrentItem { get; private set; } = StationViewTabBarItem.INFORMATION;

        public void OnTabSelected(Google.Android.Material.Tabs.TabLayout.Tab tab)
        {
            var item = (StationViewTabBarItem)(int)tab.Tag;
            if (item != StationViewTabBarItem.AUDIO)
            {
                CurrentItem = item;
            }
            // Matches MvxTabLayout: the selected icon is opaque, the others half transparent.
            tab.Icon.Alpha = 255;
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new StationViewChangeRequestMessage(this, item));
        }

        public void OnTabUnselected(Google.Android.Material.Tabs.TabLayout.Tab tab)
        {
            tab.Icon.Alpha = 125;
        }

        /// <summary>
        /// Tapping the shown tab again asks for nothing.
        /// </summary>
        public void OnTabReselected(Google.Android.Material.Tabs.TabLayout.Tab tab)
        {
        }
    }
}
