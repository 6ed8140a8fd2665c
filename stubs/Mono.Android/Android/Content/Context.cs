// Stand-in for Android's android.content.Context (Mono.Android's Android.Content.Context): called members only.
// Preferences live in folders under Device.StorageRoot.
using System;
using System.IO;
using Android.App;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ClipboardService = "clipboard";

        protected Context()
        {
        }

        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual Context ApplicationContext
        {
            get { return Application.Context; }
        }

        public virtual Android.Content.Res.Resources Resources
        {
            get { return Android.Content.Res.Resources.System; }
        }

        public virtual Android.Content.Res.AssetManager Assets
        {
            get { return Android.Content.Res.AssetManager.Instance; }
        }

        public virtual ContentResolver ContentResolver
        {
            get { return ContentResolver.Instance; }
        }

        /// <summary>
        /// Preferences are shared by name across the application and kept in
        /// shared_prefs/&lt;name&gt;.xml under the application's data folder.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Open(Path.Combine(Device.AppFolder("shared_prefs").AbsolutePath, name + ".xml"));
        }

        /// <summary>The view's XML attributes that the styleable array names (see TypedArray).</summary>
        public Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
        {
            return new Android.Content.Res.TypedArray(set, attrs);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return name == ClipboardService ? ClipboardManager.Instance : null;
        }

        public virtual void StartActivity(Intent intent)
        {
            Device.StartActivity(intent, null, -1);
        }

        /// <summary>
        /// Nothing is drawn with a theme here, so the style is not applied.
        /// </summary>
        public virtual void SetTheme(int resid)
        {
        }
    }
}
