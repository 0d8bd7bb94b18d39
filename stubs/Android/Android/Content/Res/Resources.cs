// Stands in for Mono.Android's Android.Content.Res.Resources. Compiled resources are not
// loaded here, so a drawable is a plain Drawable. Names and ids are those of the application's
// own Resource class (the app package), which aapt made at build time.
using System;
using System.Linq;
using System.Reflection;
using Android.Graphics.Drawables;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>
        /// Dimensions are not loaded here, so every dimension reads as 0 pixels.
        /// </summary>
        public float GetDimension(int id)
        {
            return 0;
        }

        public Drawable GetDrawable(int id, Theme theme)
        {
            return new Drawable();
        }

        /// <summary>
        /// Returns 0 when the package has no resource of that type and name.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var field = ResourceKinds().FirstOrDefault(k => string.Equals(k.Name, defType, StringComparison.OrdinalIgnoreCase))
                                       ?.GetField(name, BindingFlags.Public | BindingFlags.Static);
            return field?.GetValue(null) is int id ? id : 0;
        }

        public string GetResourceEntryName(int resid)
        {
            var field = ResourceKinds().SelectMany(k => k.GetFields(BindingFlags.Public | BindingFlags.Static))
                                       .FirstOrDefault(f => f.IsLiteral && (int)f.GetValue(null) == resid);
            if (field == null)
            {
                throw new NotFoundException("Resource ID #0x" + resid.ToString("x"));
            }
            return field.Name;
        }

        private static Type[] ResourceKinds()
        {
            var resource = Android.App.Application.Context.GetType().Assembly.GetTypes()
                                  .FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            return resource?.GetNestedTypes() ?? Type.EmptyTypes;
        }

        public class Theme : Java.Lang.Object
        {
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
