/*
 * Registers the Android application with its label, icon, splash theme and hardware acceleration,
 * and turns debugging off. It also gives the base application the resource id of the action bar
 * icon.
 */
using Android.App;
using Android.Runtime;
using Belrelio.Core;

namespace Belrelio.Diagrams.UI
{
  [Application(
    Label = "@string/ApplicationName",
    Icon = "@drawable/GrapholiteIcon",
    Theme = "@style/GrapholiteTheme.Splash",
    HardwareAccelerated = true,
    Debuggable = false)]
  public abstract class GrapholiteApp : BelrelioApplication
  {
    public GrapholiteApp(System.IntPtr javaRef, JniHandleOwnership tr)
      : base(javaRef, tr)
    {

    }

    public override int GetActionBarIconResourceId()
    {
      return Resource.Drawable.ActionBarAppIcon;
    }

  }
}
