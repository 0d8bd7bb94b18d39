// Stands in for Material's TabLayout: its tabs, the selected one, and the listeners told when the
// selection changes. Nothing is drawn here.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;

namespace Google.Android.Material.Tabs
{
    public class TabLayout : global::Android.Widget.FrameLayout
    {
        private readonly List<Tab> _tabs = new List<Tab>();
        private readonly List<IOnTabSelectedListener> _listeners = new List<IOnTabSelectedListener>();
        private Tab _selected;

        public TabLayout()
        {
        }

        public TabLayout(Context context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        {
        }

        public int TabCount => _tabs.Count;

        /// <summary>
        /// -1 while no tab is selected.
        /// </summary>
        public int SelectedTabPosition => _selected == null ? -1 : _tabs.IndexOf(_selected);

        /// <summary>
        /// The color is ignored in this stub, unlike Material, which applies it to the selected
        /// tab's indicator.
        /// </summary>
        public void SetSelectedTabIndicatorColor(int color)
        {
        }

        public Tab NewTab()
        {
            return new Tab(this);
        }

        public void AddTab(Tab tab, bool setSelected)
        {
            // A tab made by another TabLayout is added here without a check, where Material
            // throws.
            _tabs.Add(tab);
            if (setSelected)
            {
                tab.Select();
            }
        }

        public void RemoveAllTabs()
        {
            _tabs.Clear();
            _selected = null;
        }

        public Tab GetTabAt(int index)
        {
            return index >= 0 && index < _tabs.Count ? _tabs[index] : null;
        }

        public void AddOnTabSelectedListener(IOnTabSelectedListener listener)
        {
            _listeners.Add(listener);
        }

        public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener)
        {
            _listeners.Remove(listener);
        }

        private void Select(Tab tab)
        {
            var previous = _selected;
            _selected = tab;
            // Each listener here hears Unselected and then Selected before the next listener hears
            // anything, while Material tells every listener of the unselect first.
            foreach (var listener in _listeners.ToArray())
            {
                if (previous == tab)
                {
                    listener.OnTabReselected(tab);
                    continue;
                }
                if (previous != null)
                {
                    listener.OnTabUnselected(previous);
                }
                listener.OnTabSelected(tab);
            }
        }

        public interface IOnTabSelectedListener
        {
            void OnTabReselected(Tab tab);

            void OnTabSelected(Tab tab);

            void OnTabUnselected(Tab tab);
        }

        public class Tab : Java.Lang.Object
        {
            private readonly TabLayout _parent;

            internal Tab(TabLayout parent)
            {
                _parent = parent;
            }

            public Drawable Icon { get; private set; }

            public object Tag { get; private set; }

            public string Text { get; private set; }

            public string ContentDescription { get; private set; }

            /// <summary>
            /// Resource 0 clears the icon.
            /// </summary>
            public Tab SetIcon(int resId)
            {
                Icon = resId == 0 ? null : global::Android.App.Application.Context.Resources.GetDrawable(resId, null);
                return this;
            }

            public Tab SetTag(object tag)
            {
                Tag = tag;
                return this;
            }

            public Tab SetText(string text)
            {
                Text = text;
                return this;
            }

            public Tab SetContentDescription(string contentDesc)
            {
                ContentDescription = contentDesc;
                return this;
            }

            public void Select()
            {
                _parent.Select(this);
            }
        }
    }
}
