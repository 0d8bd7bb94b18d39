// Stands in for AndroidX.DrawerLayout's DrawerLayout: a side drawer that is open or closed, and
// tells its listeners when it opens or closes. Nothing slides here.
using System.Collections.Generic;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        private readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();
        private readonly HashSet<int> _open = new HashSet<int>();

        public void AddDrawerListener(IDrawerListener listener)
        {
            _listeners.Add(listener);
        }

        public void SetScrimColor(int color)
        {
        }

        public bool IsDrawerOpen(int gravity)
        {
            return _open.Contains(gravity);
        }

        public void OpenDrawer(int gravity)
        {
            if (_open.Add(gravity))
            {
                // AndroidX passes the drawer child, reports many slide steps and calls
                // OnDrawerStateChanged; here listeners get the layout itself and one slide to the
                // end, with no state change.
                _listeners.ForEach(l => l.OnDrawerSlide(this, 1));
                _listeners.ForEach(l => l.OnDrawerOpened(this));
            }
        }

        public void CloseDrawer(int gravity)
        {
            if (_open.Remove(gravity))
            {
                _listeners.ForEach(l => l.OnDrawerSlide(this, 0));
                _listeners.ForEach(l => l.OnDrawerClosed(this));
            }
        }

        public interface IDrawerListener
        {
            void OnDrawerClosed(View drawerView);

            void OnDrawerOpened(View drawerView);

            void OnDrawerSlide(View drawerView, float slideOffset);

            void OnDrawerStateChanged(int newState);
        }
    }
}
