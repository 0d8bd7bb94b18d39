// Stands in for Mono.Android's Android.Views.LayoutInflater. Layouts are not inflated here.
namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        /// <summary>
        /// The layout is not read: it becomes an empty view group.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return new ViewGroup();
        }
    }
}
