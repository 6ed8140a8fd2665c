using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Belrelio.Diagrams.UI.Android.Tests
{
    /// <summary>
    /// Starts an app from its launcher activity through the host example (stubs/AndroidHost), in a process of its own
    /// on a storage folder of its own, types the host's commands and returns what the host printed; a fault of the app
    /// fails the test.
    /// </summary>
    public abstract class AppTests
    {
        protected readonly string Storage = Path.Combine(Path.GetTempPath(), "android-tests", Guid.NewGuid().ToString("N"));

        protected string Host(string launcher, params string[] commands)
        {
            string host = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/AndroidHost/bin",
                new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net10.0/AndroidHost.dll"));
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(host);
            foreach (string arg in launcher.Split(' '))
                start.ArgumentList.Add(arg);
            start.Environment["ANDROID_STORAGE_ROOT"] = Storage;
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.DoesNotContain("error", output);
                return output;
            }
        }
    }
}
