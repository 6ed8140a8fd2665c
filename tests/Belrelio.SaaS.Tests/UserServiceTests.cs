/*
 * Runs UserModel against a RegistrationServer on a loopback port to check registration, login,
 * session restore from a local file, password change and trial licensing. The StandIn fixture is
 * created once for the class. It starts the server and uses process-wide environment variables to
 * point clients at it and at a temporary data folder. StartProgram builds a fresh container and
 * model for each simulated program start. MessageDialog records every message, so tests can assert
 * on refusals and print the messages when a step fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Belrelio.SaaS;
using Belrelio.Stubs.RegistrationService;
using Xunit;

namespace Belrelio.SaaS.Tests
{
    /// <summary>
    /// Starts the registration service stand-in on a free 127.0.0.1 port and points the client at
    /// it through BELRELIO_REGISTRATION_SERVICE; the local session file goes to a temporary folder.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public StandIn()
        {
            // Binding port 0 lets the system pick a free port. The probe is stopped so that the
            // server can bind the same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new RegistrationServer(port);
            Server.Start();
            // Both variables are process-wide, so every client created afterwards uses this server
            // and keeps its session file under DataFolder, which the restore test searches.
            Environment.SetEnvironmentVariable("BELRELIO_REGISTRATION_SERVICE", Server.Address);
            DataFolder = Path.Combine(Path.GetTempPath(), "saas-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            LocalizationService.Current = new LocalizationService();
        }

        public RegistrationServer Server { get; }
        public string DataFolder { get; }

        public void Dispose()
        {
            // Stops the server, then deletes the data folder with everything written into it.
            Server.Dispose();
            Directory.Delete(DataFolder, true);
        }
    }

    class MessageDialog : IMessageDialog
    {
        /// <summary>
        /// Every method appends only the message text and drops titles and headers.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public Task ShowMessageAsync(string message)
        {
            Messages.Add(message);
            return Task.CompletedTask;
        }

        public Task<string> PromtAsync(string header, string message, string value)
        {
            Messages.Add(message);
            // Prompts always answer null and confirmations always answer false, so every question
            // is declined.
            return Task.FromResult<string>(null);
        }

        public Task ShowMessageAsync(string title, string message)
        {
            Messages.Add(message);
            return Task.CompletedTask;
        }

        public Task<bool> ConfirmAsync(string message)
        {
            Messages.Add(message);
            return Task.FromResult(false);
        }
    }

    class Profile : IUserProfile
    {
        public string DisplayName { get; set; }
    }

    class ApplicationConstants : IApplicationConstants
    {
        /// <summary>
        /// Only the "Licenses" key has a value, the two license names; any other name gives null.
        /// </summary>
        public object this[string name] => name == "Licenses" ? new[] { "Designer", "Designer.Store" } : null;
    }

    public class UserServiceTests : IClassFixture<StandIn>
    {
        readonly StandIn standIn;

        public UserServiceTests(StandIn standIn)
        {
            this.standIn = standIn;
        }

        /// <summary>
        /// Joins UserService and UserModel as the desktop program does.
        /// </summary>
        static UserModel StartProgram(out MessageDialog dialog)
        {
            // Services are registered before UserModel is built. The restore test finds a model
            // logged in right after construction, so the constructor already uses these services.
            Container c = new Container();
            c.RegisterInstance<UserService>(typeof(IUserService), new UserService("Designer", "Designer"));
            dialog = c.RegisterInstance<MessageDialog>(typeof(IMessageDialog), new MessageDialog());
            c.RegisterInstance<ApplicationConstants>(typeof(IApplicationConstants), new ApplicationConstants());
            return c.RegisterInstance<UserModel>(typeof(UserModel), new UserModel(c));
        }

        static string NewEMail()
        {
            // A GUID makes every address unique, so accounts do not collide on the server shared
            // by the whole class.
            return "user-" + Guid.NewGuid().ToString("N") + "@example.org";
        }

        [Fact]
        public async Task RegisterLogInAndReadProfileBack()
        {
            UserModel model = StartProgram(out MessageDialog dialog);
            string email = NewEMail();
            await model.Register(new RegistrationInfo { EMail = email, Password = "secret", DisplayName = "Ann" });
            // The assertion message lists the dialog messages, showing why registration failed.
            Assert.True(model.IsLoggedIn, string.Join("; ", dialog.Messages));
            // Logs out so that the following Login has to authenticate with the stored password.
            await model.UserService.Logout();

            await model.Login(email, "secret");
            Assert.True(model.IsLoggedIn, string.Join("; ", dialog.Messages));
            Assert.Equal(email, model.CurrentUser.EMail);
            Assert.Equal("Ann", model.CurrentUser.DisplayName);

            Assert.True(await model.SaveProfile(new Profile { DisplayName = "Ann Smith" }));
            Assert.Equal("Ann Smith", model.CurrentUser.DisplayName);
        }

        [Fact]
        public async Task RestoresTheLastSessionFromTheLocalFile()
        {
            UserModel first = StartProgram(out _);
            string email = NewEMail();
            await first.Register(new RegistrationInfo { EMail = email, Password = "secret", DisplayName = "Bob" });
            // Registration writes exactly one session.bin somewhere under the fixture's data
            // folder.
            Assert.Single(Directory.GetFiles(standIn.DataFolder, "session.bin", SearchOption.AllDirectories));

            // A new start: a new client without the server's cookie, and the user read from the file.
            UserModel second = StartProgram(out MessageDialog dialog);
            Assert.True(second.IsLoggedIn);
            Assert.Equal(email, second.CurrentUser.EMail);
            // The server session is restored from the file's session before the profile is saved.
            Assert.True(await second.SaveProfile(new Profile { DisplayName = "Bob Jones" }), string.Join("; ", dialog.Messages));
            Assert.Equal("Bob Jones", second.CurrentUser.DisplayName);
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            UserModel first = StartProgram(out _);
            string email = NewEMail();
            await first.Register(new RegistrationInfo { EMail = email, Password = "secret", DisplayName = "Cid" });
            await first.UserService.Logout();

            UserModel model = StartProgram(out MessageDialog dialog);
            // The new start is not logged in, which shows that Logout left no session to restore.
            Assert.False(model.IsLoggedIn);
            await model.Login(email, "wrong");
            Assert.False(model.IsLoggedIn);
            Assert.Contains("Wrong e-mail or password.", dialog.Messages);
        }

        [Fact]
        public async Task ChangesThePasswordThroughTheForm()
        {
            UserModel model = StartProgram(out MessageDialog dialog);
            string email = NewEMail();
            await model.Register(new RegistrationInfo { EMail = email, Password = "secret", DisplayName = "Dee" });

            var form = new ChangePasswordModel(model.Container);
            form.Data.CurrentPassword = "secret";
            form.Data.NewPassword = "better";
            form.Data.ConfirmPassword = "typo";
            // A confirmation that differs from the new password makes Apply return false and
            // report the mismatch. The same form succeeds once the two match.
            Assert.False(await form.Apply());
            Assert.Contains("The passwords do not match", dialog.Messages);

            form.Data.ConfirmPassword = "better";
            Assert.True(await form.Apply());
            await model.UserService.Logout();
            // Logging in with the new password proves the change reached the server.
            await model.Login(email, "better");
            Assert.True(model.IsLoggedIn);
        }

        [Fact]
        public async Task UserStaysTrialAndALicensedFeatureIsRefused()
        {
            UserModel model = StartProgram(out MessageDialog dialog);
            await model.Register(new RegistrationInfo { EMail = NewEMail(), Password = "secret", DisplayName = "Dee" });
            Assert.True(model.IsLoggedIn);
            Assert.True(model.FindLicense().IsTrial);
            Assert.True(model.IsTrial);

            // A trial user is refused the coupon, and adding a user to the subscription throws.
            // The user still has no subscription users afterwards and stays trial throughout.
            Assert.False(await model.ActivateCoupon("FULL-VERSION"));
            Assert.Contains("The coupon is not valid.", dialog.Messages);
            await Assert.ThrowsAnyAsync<Exception>(() => model.UserService.IncluleUserToSubscription("Designer", "someone@example.org"));
            Assert.Empty(await model.UserService.GetSubscriptionUsers("Designer"));
            Assert.True(model.IsTrial);
        }
    }
}
