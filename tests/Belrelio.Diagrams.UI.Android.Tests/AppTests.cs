using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Belrelio.Diagrams.UI.Android.Tests
{
    /// <summary>
    /// Starts an app from its launcher activity through the host example (stubs/AndroidHost), in a process of its own
    /// on a storage folder of its own, types the host's commands and returns what the host printed; a fault of the app
    /// fails the test, and so does a host that is still running after two minutes.
    /// </summary>
    public abstract class AppTests : IDisposable
    {
        protected readonly string Storage = Path.Combine(Path.GetTempPath(), "android-tests", Guid.NewGuid().ToString("N"));

        /// <summary>More environment variables for the host's process.</summary>
        protected readonly Dictionary<string, string> HostEnvironment = new Dictionary<string, string>();

        protected string Host(string launcher, params string[] commands)
        {
            string host = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/AndroidHost/bin",
                new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net10.0/AndroidHost.dll"));
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(host);
            foreach (string arg in launcher.Split(' '))
                start.ArgumentList.Add(arg);
            start.Environment["ANDROID_STORAGE_ROOT"] = Storage;
            foreach (var variable in HostEnvironment)
                start.Environment[variable.Key] = variable.Value;
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEndAsync();
                bool exited = process.WaitForExit(120000);
                if (!exited)
                    process.Kill(true);
                Assert.True(exited, "The host did not end.");
                Assert.DoesNotContain("error", output.Result);
                return output.Result;
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(Storage))
                Directory.Delete(Storage, true);
        }
    }
}
