// Stands in for Mono.Android's Android.Views.View: an id and layout parameters; nothing is
// drawn.
namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public int Id { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewById(id) as T;
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }
    }
}
