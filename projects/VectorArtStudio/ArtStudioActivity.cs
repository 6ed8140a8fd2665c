using System;
using Android.App;
using Android.Runtime;
using Belrelio.Core;

namespace VectorArtStudio
{
    /// <summary>
    /// The activity that hosts the app's forms (the splash launcher opens the main form in it).
    /// </summary>
    [Activity]
    public class ArtStudioActivity : ChildActivity
    {
        public ArtStudioActivity()
        {
        }

        public ArtStudioActivity(IntPtr r, JniHandleOwnership t) : base(r, t)
        {
        }
    }
}
