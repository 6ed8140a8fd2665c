/*
 * Application class that sets the label, splash theme, hardware acceleration and icon, and reports
 * GrapholiteActivity as its activity type.
 */
using System;
using Android.OS;
using Android.App;
using Android.Runtime;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;

namespace Grapholite
{
    [Application(Label = "Grapholite", Theme="@style/GrapholiteTheme.Splash", HardwareAccelerated=true, Icon="@drawable/AppIconPro", Debuggable=false)]
    public class GrapholiteProApp : GrapholiteApp
    {
        public GrapholiteProApp(IntPtr javaRef, JniHandleOwnership tr) : base(javaRef, tr)
        {
        }

        /// <summary>
        /// Returns a type rather than an instance; GrapholiteActivity uses GrapholiteTheme, not the
        /// splash theme.
        /// </summary>
        public override Type GetAppActivityType()
        {
            return typeof (GrapholiteActivity);
        }
    }
}
