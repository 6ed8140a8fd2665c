/*
 * Defines the launcher activity, which also receives file-open and share intents, and hands
 * control to the art designer form. The attributes register it as the single main entry point and
 * declare which files and shares it accepts.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Belrelio.Core;

namespace VectorArtStudio
{
    /// <summary>
    /// NoHistory drops the splash screen from the back stack, and SingleInstance keeps one instance
    /// that later intents reuse.
    /// </summary>
    [Activity(
        MainLauncher = true,
        Theme = "@style/ArtGrapholiteTheme.Splash",
        NoHistory = true,
        LaunchMode = Android.Content.PM.LaunchMode.SingleInstance)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView, Android.Content.Intent.ActionEdit },
        Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
        DataScheme = Android.Content.ContentResolver.SchemeFile,
        DataPathPatterns = new[] { ".*\\.vartstd", ".*\\.vdx", ".*\\.vsdx", ".*\\.svg" })]
    [IntentFilter(new[] { Android.Content.Intent.ActionView, Android.Content.Intent.ActionEdit },
        Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
        DataSchemes = new[] { Android.Content.ContentResolver.SchemeFile },
        DataMimeType = "*/*",
        DataPathPatterns = new[] { ".*\\.vartstd", ".*\\.vdx", ".*\\.vsdx", ".*\\.svg" })]
    [IntentFilter(new[] { Android.Content.Intent.ActionSend, Android.Content.Intent.ActionSendMultiple },
        Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
        DataMimeType = "image/*",
        DataPathPatterns = new[] { ".*\\.vartstd", ".*\\.svg", ".*\\.jpg", ".*\\.png" })]
    public class GrapholiteSplashActivity : SplashActivity
    {
        public GrapholiteSplashActivity()
        {
        }

        // The runtime calls this constructor when it wraps an existing Java-side object.
        public GrapholiteSplashActivity(System.IntPtr r, Android.Runtime.JniHandleOwnership t)
            : base(r, t)
        {
        }

        // Every launch or incoming intent ends up in a fresh ArtDesignerForm.
        public override Belrelio.Core.Form CreateMainForm()
        {
            return new ArtDesignerForm();
        }
    }
}
