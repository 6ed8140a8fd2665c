/*
 * Keeps the current user's session from the registration web client and persists it between runs.
 * The session lives in one SessionInfo field. It is saved as Base64 of its DataContract XML
 * through the abstract SaveCurrentSessionInternal and read back through
 * LoadCurrentSessionInternal, which a platform subclass supplies. CurrentUser stays null until
 * RestoreLastUser loads a session or some call saves one. Calls that change the account fetch the
 * server's session through ObtainSession and store it. Several calls first run RestoreLogin to
 * revive the stored session on the server.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Belrelio.SaaS;
using Belrelio.Web.Service.Registration;
using System.Runtime.Serialization;
using System.Collections;

namespace Belrelio.Diagrams.UI.WebService
{
    public abstract class UserServiceServiceBase : IUserService
    {
        private IContainer container;
        private RegistrationServiceAsync client;
		/// <summary>
		/// Null until the first load or save. After that it holds a server session or
		/// User.GuestSession.
		/// </summary>
		private SessionInfo currentSession;

        public UserServiceServiceBase(IContainer container)
        {
            this.container = container;
            this.client = new RegistrationServiceAsync();
        }

        public IUser CurrentUser
        {
            get
            {
                return this.currentSession?.User;
            }
        }

		public async Task RestoreLastUser()
		{
			await this.LoadCurrentSession();
		}

		public async Task Login(String email, String password)
        {
			// The login result is not stored. The current session is taken from
			// GetCurrentSessionAsync in ObtainSession instead.
			User user = await client.LoginAsync(email, password);
			await this.ObtainSession();
        }

        protected User currentUser { get; set; }
        protected abstract string LoadCurrentSessionInternal();
        protected abstract void SaveCurrentSessionInternal(string session);

        /// <summary>
        /// Any failure here, such as bad Base64 or XML that will not deserialize, leaves the guest
        /// session current rather than throwing.
        /// </summary>
        private Task LoadCurrentSession()
        {
            try
            {
                var serializer = new DataContractSerializer(typeof(SessionInfo));
                String content = this.LoadCurrentSessionInternal();
                // An empty stored string decodes to a zero-length array, which takes the guest
                // branch below.
                byte[] buffer = Convert.FromBase64String(content);
                if (buffer.Length > 0)
                {
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer))
                    {
                        this.currentSession = serializer.ReadObject(stream) as SessionInfo;
                    }
                }
                else
                {
                    this.currentSession = User.GuestSession;
                }
            }
            catch
            {
                this.currentSession = User.GuestSession;
            }
            // The work is synchronous, so this only hands back an already completed task.
            return Task.FromResult<int>(0);
        }

        private Task SaveCurrentSession(SessionInfo session)
        {
            // The field is set before serializing. A failure in the swallowed catch leaves the
            // session current in memory but unsaved.
            this.currentSession = session;
            try
            {
                var serializer = new DataContractSerializer(typeof(SessionInfo));
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    serializer.WriteObject(stream, session);
                    // Base64 turns the serialized bytes into the string that the subclass's
                    // storage accepts.
                    this.SaveCurrentSessionInternal(Convert.ToBase64String(stream.ToArray()));
                }
            }
            catch
            {
            }
            return Task.FromResult<int>(0);
        }
        private async Task ObtainSession()
        {
            SessionInfo session = await this.client.GetCurrentSessionAsync();
            await this.SaveCurrentSession(session);
        }
        public async Task Logout()
        {
            this.client.LogoutAsync();
            // The guest session replaces the stored one, so the next RestoreLastUser starts as a
            // guest.
            await this.SaveCurrentSession(User.GuestSession);
        }

        public async Task RecoverPassword(String email)
        {
            await this.client.RecoverPasswordAsync(email);
        }

		public async Task Register(IRegistrationInfo info)
		{
			var appConstants = this.container.Resolve<IApplicationConstants>();
			// For example, ApplicationName "Diagrams" and Platform "Android" give
			// "Diagrams(Android)".
			var appName = String.Format("{0}({1})", appConstants["ApplicationName"], appConstants["Platform"]);
			await this.client.RegisterAsync(new Belrelio.Web.Service.Registration.RegistrationInfo()
			{
				EMail = info.EMail,
				Password = info.Password,
				DisplayName = info.DisplayName
			}, appName);
			// Fetches and saves the new account's session, so CurrentUser reflects the registered
			// user.
			await this.ObtainSession();
		}

        public async Task ChangePassword(String oldPassword, String newPassword)
        {
            // Revives the stored session on the server before the password call.
            await this.RestoreLogin();
            await this.client.ChangePasswordAsync(oldPassword, newPassword);
        }

        public async Task ChangeEMail(String password, String newEMail)
        {
            await this.RestoreLogin();
            await this.client.ChangeEmailAsync(password, newEMail);
            // The session is refetched so the stored user data carries the new e-mail.
            await this.ObtainSession();
        }

        public async Task SaveProfile(IUserProfile profile)
        {
            await this.RestoreLogin();
            await this.client.ChangeUserProfileAsync(new UserProfile()
                {
                    DisplayName = profile.DisplayName
                });
            await this.ObtainSession();
        }

        public async Task SendFeedback(string userName, string userEMail, string text)
        {
            await this.RestoreLogin();
            await this.client.SendEmailToSupportAsync(userName, userEMail, "Grapholite Diagrams", text);
        }

        public async Task ActivateCoupon(string productName, string couponCode)
        {
            await this.RestoreLogin();
            await this.client.RegisterCouponeAsync(productName, couponCode);
            await this.ObtainSession();
        }

        /// <summary>
        /// Does nothing for a null session or an anonymous user. The guest's Id of -1 counts as
        /// anonymous, because IsAnonimous is Id &lt;= 0. Otherwise it sends the stored session and
        /// user ids and saves whatever session the server returns.
        /// </summary>
        public async Task RestoreLogin()
        {
            if (this.currentSession != null && !this.currentSession.User.IsAnonimous)
            {
                var sessionInfo = await this.client.RestoreSessionAsync(this.currentSession.Session.Id, this.currentSession.Session.UserId);
                await this.SaveCurrentSession(sessionInfo);
            }
        }

        public async Task<IList<IUserInfo>> GetSubscriptionUsers(string productName)
        {
            await this.RestoreLogin();
            var users = await this.client.GetSubscriptionUsersAsync(productName);
            // Copies the returned User array into a list typed as IUserInfo.
            return new List<IUserInfo>(users);
        }

        public async Task<IUserInfo> IncluleUserToSubscription(string productName, string userLogin)
        {
            var result = await this.client.IncluleUserToSubscriptionAsync(productName, userLogin);
            return result;
        }

        public async Task ExcludeUserFromSubscription(string productName, int userId)
        {
            // The stored session is not refetched after removing the user.
            await this.client.ExcludeUserFromSubscriptionAsync(productName, userId);
        }
	}
}
