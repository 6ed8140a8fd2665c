// Stand-in for Android's android.content.res.Resources (Mono.Android's Android.Content.Res.Resources): called
// members only, over the resource table that the stand-in builds from the parts' Resource classes.
// The display is a plain medium-density screen unless the host sets DisplayMetrics' values.
using System;
using Android.Graphics;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        static readonly Resources system = new Resources();

        protected Resources()
        {
            DisplayMetrics = new DisplayMetrics();
        }

        public static Resources System { get { return system; } }

        public DisplayMetrics DisplayMetrics { get; private set; }

        public string GetResourceEntryName(int resid)
        {
            string key = Key(resid);
            return key.Substring(key.IndexOf('/') + 1);
        }

        static string Key(int resid)
        {
            return ResourceTable.GetKey(resid) ?? throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));
        }

        public int GetColor(int id)
        {
            return Color.ParseColor(ResourceTable.GetValue(id)).ToArgb();
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
