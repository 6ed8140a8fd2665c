/*
 * Android launcher activity that opens when the app starts or when a file or share request
 * arrives, then hands over to a DemoDesignerForm as its main form. Its three intent filters match
 * view and edit requests for file URIs whose paths end in the listed diagram extensions, once
 * without and once with a MIME type, and send requests that carry images.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Belrelio.Core;
using Belrelio.Diagrams.UI;
using Android.Content;

namespace Grapholite
{
	/// <summary>
	/// NoHistory keeps the splash screen out of the back stack once the user leaves it, and
	/// SingleInstance keeps this activity alone in its own task.
	/// </summary>
	[Activity(MainLauncher = true, Theme = "@style/GrapholiteTheme.Splash", HardwareAccelerated=true, LaunchMode=LaunchMode.SingleInstance, NoHistory=true)]
	[IntentFilter(new[] { Android.Content.Intent.ActionView, Android.Content.Intent.ActionEdit },
		DataScheme ="file",
		DataPathPatterns = new[] { ".*\\.grl", ".*\\.vartstd", ".*\\.vdx", ".*\\.vsdx", ".*\\.svg" },
		Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
	[IntentFilter(new[] { Android.Content.Intent.ActionView, Android.Content.Intent.ActionEdit },
		DataSchemes = new[] { "file" }, DataMimeType= "*/*",
		DataPathPatterns = new[] { ".*\\.grl", ".*\\.vartstd", ".*\\.vdx", ".*\\.vsdx", ".*\\.svg" },
		Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
	[IntentFilter(new[] { Android.Content.Intent.ActionSend, Android.Content.Intent.ActionSendMultiple },
		  DataMimeType = "image/*", DataPathPatterns = new[] { ".*\\.grl", ".*\\.vartstd", ".*\\.svg", ".*\\.jpg", ".*\\.png" },
		  Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
	public class GrapholiteSplashActivity : SplashActivity
	{
        public GrapholiteSplashActivity()
        {

        }

        // Constructor the Xamarin.Android runtime uses when it wraps an existing Java-side
        // instance.
        public GrapholiteSplashActivity(IntPtr r, JniHandleOwnership t) : base(r, t)
        {

        }


        // Each call returns a new DemoDesignerForm, which in turn builds a DemoEnvironment.
        public override Belrelio.Core.Form CreateMainForm()
        {
            return new DemoDesignerForm();
        }

        
	}
}
