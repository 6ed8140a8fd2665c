// Stand-in for Android's android.os.Environment (Mono.Android's Android.OS.Environment): the shared ("external")
// storage is the folder "sdcard" under Device.StorageRoot.
using System.IO;

namespace Android.OS
{
    public static class Environment
    {
        public static readonly string DirectoryPictures = "Pictures";

        public static Java.IO.File ExternalStorageDirectory
        {
            get { return Java.IO.File.Folder(Path.Combine(Android.App.Device.StorageRoot, "sdcard")); }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(Path.Combine(ExternalStorageDirectory.AbsolutePath, type));
        }
    }
}
