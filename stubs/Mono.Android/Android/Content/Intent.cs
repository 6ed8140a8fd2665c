// Stand-in for Android's android.content.Intent (Mono.Android's Android.Content.Intent): action, data, type,
// categories, flags, the activity type that an explicit intent names, and extras kept in a Bundle.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// Keeps an intent's fields as plain properties and its extras in a Bundle made on the first
    /// PutExtra; as on Android, SetType clears Data, AddCategory skips duplicates, Categories and
    /// Extras give null while empty, and Extras and the copy constructor give new Bundle objects
    /// built from the held one rather than handing it out.
    /// </summary>
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraStream = "android.intent.extra.STREAM";

        Bundle extras;
        readonly List<string> categories = new List<string>();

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

        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext, type);
        }

        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type)
        {
            Action = action;
            Data = uri;
            Component = new ComponentName(packageContext, type);
        }

        public Intent(Intent o)
        {
            Action = o.Action;
            Data = o.Data;
            Type = o.Type;
            Flags = o.Flags;
            Component = o.Component;
            categories.AddRange(o.categories);
            if (o.extras != null)
                extras = new Bundle(o.extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public ComponentName Component { get; set; }

        public ICollection<string> Categories { get { return categories.Count == 0 ? null : categories; } }

        /// <summary>
        /// A copy of the extras, or null when none were put (as Android gives).
        /// </summary>
        public Bundle Extras
        {
            get { return extras == null ? null : new Bundle(extras); }
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            Data = null;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            if (!categories.Contains(category))
                categories.Add(category);
            return this;
        }

        Bundle Put()
        {
            return extras ?? (extras = new Bundle());
        }

        public Intent PutExtra(string name, byte[] value) { Put().PutByteArray(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { Put().PutParcelable(name, value); return this; }

        public Java.Lang.Object GetParcelableExtra(string name)
        {
            return extras == null ? null : extras.GetParcelable(name);
        }
    }
}
