/*
 * Declares an operation for refreshing one cluster item, passed as a Java.Lang.Object, on a
 * cluster renderer.
 */
using Java.Lang;

namespace DranoRio.Droid.Components.UI.Map.Renderer
{
    public interface IDynamicClusterItemRenderer
    {
        void RefreshClusterItem(Object item);
    }
}
