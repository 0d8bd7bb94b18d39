// Stands in for Mono.Android's Android.Views.View: an id and layout parameters; nothing is
// drawn, so a view has no size and no window. Every view belongs to the application context.
using Android.Content.Res;
using Android.OS;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public int Id { get; set; }

        public Android.Content.Context Context => Android.App.Application.Context;

        public int Width { get; set; }

        public int Height { get; set; }

        public ColorStateList BackgroundTintList { get; set; }

        public IBinder WindowToken => null;

        public void ClearFocus()
        {
        }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewById(id) as T;
        }

        public void SendAccessibilityEvent(Android.Views.Accessibility.EventTypes eventType)
        {
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }
    }
}
