// Stands in for AndroidX.Core's ContextCompat. Compiled resources are not loaded here, so a
// colour resource reads as 0; permissions count as granted.
using Android.Content;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id)
        {
            return 0;
        }

        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission)
        {
            return Android.Content.PM.Permission.Granted;
        }

        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id)
        {
            return Android.Content.Res.ColorStateList.ValueOf(new Android.Graphics.Color(GetColor(context, id)));
        }
    }
}
