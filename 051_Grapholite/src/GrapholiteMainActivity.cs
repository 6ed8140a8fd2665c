/*
 * Startup activity shown with the splash theme. It adds one behavior to MainActivity: overriding
 * CreateMainForm to return a DesignerForm.
 */
using System;
using Android.OS;
using Android.App;
using Android.Runtime;
using Belrelio.Core;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;

namespace Grapholite
{
    [Activity(MainLauncher=true, Theme="@style/GrapholiteTheme.Splash")]
    public class GrapholiteMainActivity : MainActivity
    {
        public GrapholiteMainActivity() : base()
        {
        }

        public GrapholiteMainActivity(IntPtr r, JniHandleOwnership t) : base (r, t)
        {
        }

        /// <summary>
        /// Each call builds a new DesignerForm; nothing is cached here.
        /// </summary>
        public override Form CreateMainForm()
        {
            return new DesignerForm();
        }
    }
}
