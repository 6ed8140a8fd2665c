/*
 * Android activity styled with GrapholiteTheme; both constructors pass straight through to
 * ChildActivity.
 */
using System;
using Android.OS;
using Android.App;
using Android.Runtime;
using Belrelio.Core;
using Belrelio.Drawing;

namespace Grapholite
{
    [Activity(Theme = "@style/GrapholiteTheme")]
    public class GrapholiteActivity : ChildActivity
    {
        public GrapholiteActivity() : base()
        {
        }

        /// <summary>
        /// Xamarin.Android calls this when wrapping an existing Java-side instance.
        /// </summary>
        public GrapholiteActivity(IntPtr r, JniHandleOwnership t) : base (r, t)
        {
        }
    }
}
