/*
 * Runs the Android app in the host process, once per `Host` call, and checks what the host printed
 * and what the app left in its storage folder. The first test starts a registration server on a
 * loopback port and points the app at it through `HostEnvironment`. It then registers, signs out,
 * fails and then succeeds at signing in, renames the profile, and reads the session the app kept
 * in its shared preferences. The second test calls `Host` twice on the same `Storage`, so the
 * second run starts from whatever the first run saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Belrelio.Stubs.RegistrationService;
using Xunit;

namespace Belrelio.Diagrams.UI.Android.Tests
{
    public class AccountTests : AppTests
    {
        [Fact]
        public void RegisterSignOutSignInAndProfileAgainstTheUsersStandIn()
        {
            // Port 0 makes the system pick a free loopback port; the probe is stopped so that the
            // registration server can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var server = new RegistrationServer(port))
            {
                server.Start();
                // `Host` copies `HostEnvironment` into the process environment when it starts, so
                // this has to be set before the call.
                HostEnvironment["BELRELIO_REGISTRATION_SERVICE"] = server.Address;
                string output = Host("GrapholiteMainActivity", "tap GalleryGrid[0]",
                    "tap RegisterButton", "type EMailTextBox ann@example.org", "type PasswordTextBox secret1",
                    "type ConfirmPasswordTextBox secret1", "type FullNameTextBox Ann Lee", "tap OkButton", "wait 1000", "answer OK",
                    "tree UserNameText", "tap SignOutButton", "tree UserNameText",
                    "tap SignInButton", "type EMailTextBox ann@example.org", "type PasswordTextBox wrong", "tap OkButton", "wait 1000",
                    "answer OK", "type PasswordTextBox secret1", "tap OkButton", "wait 1000",
                    "tap ProfileButton", "type DisplayNameTextBox Ann Smith", "tap SaveButton", "wait 1000", "back", "tree UserNameText");

                Assert.Contains("successfully registered", output);
                Assert.Contains("Wrong e-mail or password.", output);
                // Each of the three "tree UserNameText" commands prints one quoted caption. In
                // order they are taken after registering, after signing out (hence "Guest") and
                // after saving the new display name.
                var names = Regex.Matches(output, "UserNameText BTextView \"([^\"]*)\"").Select(m => m.Groups[1].Value);
                Assert.Equal(new[] { "Ann Lee", "Guest", "Ann Smith" }, names);
                // The licence stand-in refuses: the session the app keeps holds a trial licence only.
                string prefs = Path.Combine(Storage, "data", "DiagramDesigner.Android", "shared_prefs", "GrapholiteDiagrams.xml");
                // The "UserInfo" entry holds Base64 of UTF-8 text; `Single` throws if the entry is
                // missing or appears twice.
                string session = Encoding.UTF8.GetString(Convert.FromBase64String(
                    XDocument.Load(prefs).Root.Elements().Single(e => (string)e.Attribute("name") == "UserInfo").Value));
                // Both checks are needed: the session must carry a trial flag, and no part of it
                // may say the licence is full.
                Assert.Contains("<IsTrial>true</IsTrial>", session);
                Assert.DoesNotContain("<IsTrial>false</IsTrial>", session);
            }
        }

        [Fact]
        public void BackAsksBeforeLeavingAndTheOpenDocumentOutlivesARotationAndTheProcess()
        {
            // The rectangle makes the document modified, shown as the "*" in the tab caption.
            // Answering No to the back prompt keeps the designer open after the rotation.
            string first = Host("GrapholiteMainActivity", "tap GalleryGrid[0]", "tap RectangleToolButton",
                "drag DiagramView 300 300 500 450", "rotate", "back", "answer No", "tree DocumentListView");
            Assert.Contains("Close the designer?", first);
            Assert.Contains("\"Custom*\"", first);

            // A second start in the same storage: the saved state opens the designer on the document, not the gallery.
            string second = Host("GrapholiteMainActivity", "tree DocumentListView", "back", "answer Yes", "answer Yes");
            Assert.DoesNotContain("GalleryForm", second);
            Assert.Contains("\"Custom*\"", second);
            Assert.Contains("Document is modified", second);
            // Closing the designer leaves the app: no empty launcher activity stays behind.
            Assert.Contains("no activity", second);
        }
    }
}
