/*
 * Drives an MvxTabLayout holding the station's four tabs with a StationListener attached. Each
 * StationViewChangeRequestMessage on the messenger is recorded, and the test checks those requests
 * and the listener's CurrentItem. The second test binds a new ItemSource and checks that only the
 * new tab is left, selected.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using DranoRio.Droid;
using DranoRio.Droid.Bindings.Controls;
using DranoRio.Droid.Utils.Listeners.TabLayout;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.UI;
using DranoRio.Tests.Core;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Xunit;

namespace DranoRio.Tests.Screens
{
    /// <summary>
    /// The station's tab strip (StationView): each tab chosen asks for its page, and closing the
    /// audio player goes back to the tab chosen before it.
    /// </summary>
    [Collection("App")]
    public class StationListenerTests
    {
        /// <summary>
        /// The constructor takes the fixture only to join the "App" collection.
        /// </summary>
        public StationListenerTests(AppFixture app)
        {
        }

        [Fact]
        public void Tabs_ask_for_their_page_and_audio_is_never_the_tab_to_return_to()
        {
            // A BaseApplication on a zero handle, not transferred, serves only as the Context the
            // tab layout needs.
            var application = new BaseApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            // The first TabItem argument is the tab's enum value as int; SelectTab is later called
            // with the same cast.
            var tabs = new MvxTabLayout(application)
            {
                ItemSource = new List<TabItem>
                {
                    new TabItem((int)StationViewTabBarItem.INFORMATION, "tab_information", "tab_information_selected"),
                    new TabItem((int)StationViewTabBarItem.IMAGES, "tab_image", "tab_image_selected"),
                    new TabItem((int)StationViewTabBarItem.AUDIO, "tab_audio", "tab_audio_selected"),
                    new TabItem((int)StationViewTabBarItem.VIDEO, "tab_video", "tab_video_selected")
                }
            };
            // The listener is the tab strip's selection listener, so each selection reaches it and
            // it sends the requests counted below.
            var listener = new StationListener();
            tabs.AddOnTabSelectedListener(listener);
            var requests = new List<StationViewTabBarItem>();
            // A strong reference keeps the lambda alive; disposing the token at the end
            // unsubscribes it.
            using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<StationViewChangeRequestMessage>(m => requests.Add(m.Request), MvxReference.Strong);

            tabs.SelectTab((int)StationViewTabBarItem.IMAGES);
            tabs.SelectTab((int)StationViewTabBarItem.AUDIO);
            // Choosing AUDIO after IMAGES leaves CurrentItem at IMAGES, so the audio tab is never
            // the one to return to.
            Assert.Equal(StationViewTabBarItem.IMAGES, listener.CurrentItem);
            // The tab at position 1 is IMAGES, which is no longer selected at this point.
            Assert.Equal(125, tabs.GetTabAt(1).Icon.Alpha);

            // What StationView does when the audio player asks to close.
            tabs.SelectTab((int)listener.CurrentItem);
            // IMAGES is already selected, so this second call adds no request.
            tabs.SelectTab((int)listener.CurrentItem);
            tabs.SelectTab((int)StationViewTabBarItem.VIDEO);

            // Trace: IMAGES, AUDIO, IMAGES again (request), IMAGES reselected (none), VIDEO; that
            // gives four requests.
            Assert.Equal(new[] { StationViewTabBarItem.IMAGES, StationViewTabBarItem.AUDIO, StationViewTabBarItem.IMAGES, StationViewTabBarItem.VIDEO }, requests);
            // Unlike AUDIO, VIDEO becomes the tab to return to.
            Assert.Equal(StationViewTabBarItem.VIDEO, listener.CurrentItem);
        }

        /// <summary>
        /// The next station binds a new list of its areas: its tabs take the place of the old ones.
        /// </summary>
        [Fact]
        public void A_new_list_of_tabs_takes_the_place_of_the_old_one()
        {
            // Starts with a single INFORMATION tab.
            var tabs = new MvxTabLayout(new BaseApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer))
            {
                ItemSource = new List<TabItem> { new TabItem((int)StationViewTabBarItem.INFORMATION, "tab_information", "tab_information_selected") }
            };

            // Assigning a new list replaces the tabs instead of adding to them.
            tabs.ItemSource = new List<TabItem> { new TabItem((int)StationViewTabBarItem.IMAGES, "tab_image", "tab_image_selected") };

            Assert.Equal(1, tabs.TabCount);
            // The new tab at position 0 is the selected one.
            Assert.Equal(0, tabs.SelectedTabPosition);
        }
    }
}
