using System;
using Android.App;
using Android.Runtime;
using Belrelio.Diagrams.UI;

namespace VectorArtStudio
{
    /// <summary>
    /// The app's Application: BelrelioApplication.App casts the process's application to it, and the
    /// forms open in the activity type that it names.
    /// </summary>
    [Application(Label = "@string/ApplicationName")]
    public class ArtStudioApp : GrapholiteApp
    {
        public ArtStudioApp(IntPtr javaRef, JniHandleOwnership tr) : base(javaRef, tr)
        {
        }

        public override Type GetAppActivityType()
        {
            return typeof(ArtStudioActivity);
        }
    }
}
