/*
 * Builds the tabs of a Material TabLayout from a bound sequence of TabItem objects, one icon-only
 * tab per item. Setting ItemSource removes every existing tab and then adds one new tab for each
 * item, and only the first of them is selected. GenerateTabItem finds each item's drawable by
 * name, tints it with the accent color and dims the icons of unselected tabs. SelectTab chooses a
 * tab by comparing tag strings and posts the selection to the main thread.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.Core.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidX.Fragment.App;
using FenbeFen.Libraries.Droid.Compat;
using DranoRio.Models.Entities.System;
using DranoRio.Models.Entities.UI;
using Google.Android.Material.Tabs;
using MvvmCross;
using MvvmCross.Binding.Attributes;
using MvvmCross.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using static Android.Content.Res.Resources;

namespace DranoRio.Droid.Bindings.Controls
{
    [Register("DranoRio.Droid.Bindings.Controls.MvxTabLayout")]
    public class MvxTabLayout : TabLayout
    {
        private IEnumerable _itemSource;

        #region Constructors

        public MvxTabLayout(Context context) : base(context) { }

        public MvxTabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public MvxTabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        #endregion

        #region Properties

        [MvxSetToNullAfterBinding]
        public virtual IEnumerable ItemSource
        {
            get { return _itemSource; }
            // The cast requires the bound value to implement IEnumerable<TabItem>. Null passes
            // through, but any other sequence type throws InvalidCastException.
            set { SetItemSource((IEnumerable<TabItem>) value); }
        }

        #endregion

        #region Not Public Methods

        protected virtual void SetItemSource(IEnumerable<TabItem> value)
        {
            // If the same instance is assigned again, the tabs are not rebuilt, even when the
            // contents of that list have changed in the meantime.
            if (ReferenceEquals(_itemSource, value))
                return;

            _itemSource = value;
            if (_itemSource != null && _itemSource is IList == false)
            {
                Mvx.IoCProvider.Resolve<IMvxLog>()
                    .Trace(
                        "Binding to IEnumerable rather than IList - this can be inefficient, especially for large lists");
            }

            // The tabs of the previous source go first, so a new list takes their place.
            RemoveAllTabs();
            if (value != null)
            {
                bool first = true;
                foreach (var item in value)
                {
                    var newTab = GenerateTabItem(item, first);
                    AddTab(newTab, first);
                    first = false;
                }
            }
        }

        protected virtual Tab GenerateTabItem(TabItem tabItem, bool isSelected)
        {
            var tab = NewTab();
            // The image name is lowercased before the drawable lookup, so an Image of "Home" finds
            // the drawable "home". GetIdentifier returns 0 when no drawable has that name.
            var resourceId = Context.Resources.GetIdentifier(tabItem.Image.ToLower(), "drawable", Context.PackageName);
            tab.SetIcon(resourceId);
            tab.SetTag(tabItem.Tag);
            tab.SetContentDescription(tabItem.Title);
            var accentColor = ContextCompat.GetColor(Context, Resource.Color.accent_color);
            Functions.SetColorFilter(tab.Icon, new Color(accentColor));
            if (!isSelected)
            {
                // Alpha runs from 0 to 255, so 125 makes the icons of unselected tabs about half
                // transparent.
                tab.Icon.Alpha = 125;
            }
            return tab;
        }

        #endregion

        #region Public Methods -> kind of FacadePattarn

        public void SelectTab(object tag)
        {
            for (int i = 0; i < TabCount; i++)
            {
                Tab tab = GetTabAt(i);
                // Tags are compared by their string forms, so the integer 3 matches the string
                // "3". The loop stops at the first match.
                if (tab.Tag.ToString() == tag.ToString())
                {
                    var handler = new Handler(Looper.MainLooper); //must run in mainThread
                    // The post places the selection in the main looper's queue. The tab therefore
                    // changes after this method has returned, even when it is called on the UI
                    // thread.
                    handler.Post(() =>
                    {
                        tab.Select();
                    });
                    break;
                }
            }
        }

        #endregion
    }
}
