// Stands in for Mono.Android's Android.Views.Window: it keeps its flags.
namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public View DecorView { get; } = new View();

        public void AddFlags(WindowManagerFlags flags)
        {
            Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Flags &= ~flags;
        }
    }
}
