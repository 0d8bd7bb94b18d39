// Stands in for Material's MaterialButton: a checkable button with a tinted icon. Nothing is
// drawn here.
using Android.Content.Res;

namespace Google.Android.Material.Button
{
    public class MaterialButton : global::Android.Widget.Button
    {
        public bool Checked { get; set; }

        public ColorStateList IconTint { get; set; }
    }
}
