// Stands in for Mono.Android's Android.Content.Intent: it only carries its action, data,
// flags and categories; type and extras are not kept.
using System.Collections.Generic;

namespace Android.Content
{
    public class Intent : Java.Lang.Object, Android.OS.IParcelable
    {
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        private readonly List<string> _categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        public string DataString => Data?.ToString();

        public ActivityFlags Flags { get; private set; }

        /// <summary>
        /// With no categories added this is an empty list, whereas Android gives null, and a
        /// duplicate is kept, whereas Android keeps its categories as a set.
        /// </summary>
        public IReadOnlyList<string> Categories => _categories;

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            return this;
        }

        public Intent PutExtra(string name, Android.OS.IParcelable value)
        {
            return this;
        }

        public Intent PutExtra(string name, Android.OS.IParcelable[] value)
        {
            return this;
        }

        /// <summary>
        /// No other app is installed here, so nothing handles the intent.
        /// </summary>
        public ComponentName ResolveActivity(Android.Content.PM.PackageManager packageManager)
        {
            return null;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            _categories.Add(category);
            return this;
        }

        /// <summary>
        /// Gives only the action and the data, separated by a space, whereas Android's Intent
        /// prints its fields in a form like "Intent { act=... dat=... }".
        /// </summary>
        public override string ToString()
        {
            return $"{Action} {Data}";
        }
    }
}
