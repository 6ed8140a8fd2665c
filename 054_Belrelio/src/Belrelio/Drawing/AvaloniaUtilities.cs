/*
 * Opens a URL with the operating system's default handler. It uses the shell on Windows,
 * `xdg-open` on Linux and `open` on macOS. On any other platform it does nothing.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Belrelio.Drawing
{
    public static class AvaloniaUtilities
    {
        public static void NavigateToUrl(string url)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // `UseShellExecute` is needed so that Windows resolves the URL to a handler
                // instead of treating it as an executable.
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                Process.Start("xdg-open", url);
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                Process.Start("open", url);
            }
        }
    }
}
