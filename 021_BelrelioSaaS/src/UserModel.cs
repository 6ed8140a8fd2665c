/*
 * Mirrors the account held by IUserService as a bindable CurrentUser and derives license flags
 * from it. Most account operations share one shape: a public method passes a private ...Internal
 * method to MvvmHelpers.TryWithMessage, and that method calls the service, then copies
 * UserService.CurrentUser into CurrentUser. The CurrentUser setter raises notifications for the
 * user and for each derived flag. IsTrial, NeedsSignIn and TrialExpired are recomputed on every
 * read through FindLicense. The Show...Form commands open modal log-in, registration and profile
 * models built on the same container.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Belrelio.SaaS
{
    public class UserModel : ViewModel
    {
        /// <summary>
        /// Written only through the CurrentUser setter, so each change raises its notifications.
        /// </summary>
        private IUser currentUser;

        public UserModel(IContainer container)
            : base(container)
        {
            // Resolved before InitAsync starts, because InitAsync's first step calls it.
            UserService = Container.Resolve<IUserService>();
            Strings = new UserStrings();
            // Not awaited, so the constructor returns while the last user is still being restored.
            // Until then CurrentUser is null, so IsLoggedIn reads false and IsTrial and
            // NeedsSignIn read true.
            InitAsync();
        }

        private async Task InitAsync()
        {
            await UserService.RestoreLastUser();
            CurrentUser = UserService.CurrentUser;
        }

        public IUserService UserService { get; private set; }

        public IUser CurrentUser 
        {
            get => currentUser;
            private set
            {
                // This is a reference comparison, so assigning the same instance again raises
                // nothing, even if its data changed.
                if (currentUser != value)
                {
                    currentUser = value;
                    RaisePropertyChanged(nameof(CurrentUser));
                    // The flags below are computed from CurrentUser and hold no state, so each
                    // must be announced here for bindings to refresh.
                    RaisePropertyChanged(nameof(IsLoggedIn));
                    RaisePropertyChanged(nameof(IsTrial));
                    RaisePropertyChanged(nameof(NeedsSignIn));
                    RaisePropertyChanged(nameof(TrialExpired));
                }
            }
        }

        public bool IsLoggedIn
        {
            get
            {
                return CurrentUser != null && !CurrentUser.IsAnonimous;
            }
        }

        public bool IsTrial
        {
            get
            {
                // Falls through to true for no user, a guest, or no license matching the
                // configured products; only a matching non-trial license gives false.
                if (CurrentUser != null && !CurrentUser.IsAnonimous)
                {
                    var licAgent = FindLicense();
                    if (licAgent != null)
                        return licAgent.IsTrial;
                }
                return true;
            }
        }

        public UserStrings Strings { get; private set; }

        /// <summary>
        /// The trial banner shows while no full license is held: with no user, an anonymous one,
        /// or a trial license.
        /// </summary>
        public bool NeedsSignIn
        {
            get { return IsTrial; }
        }

        /// <summary>
        /// The signed-in user's trial license has run out; signing in again does not help then.
        /// </summary>
        public bool TrialExpired
        {
            get
            {
                if (CurrentUser != null && !CurrentUser.IsAnonimous)
                {
                    var license = FindLicense();
                    // A matching trial license that expired yesterday gives true; an expired full
                    // license, or a trial ending tomorrow, gives false. The comparison uses local
                    // time.
                    return license != null && license.IsTrial && license.ExpirationDate < DateTime.Now;
                }
                return false;
            }
        }

        /// <summary>
        /// The trial banner's sign-in button: shows the log-in form.
        /// </summary>
        [Command]
        public void SignIn()
        {
            ShowLoginForm();
        }

        /// <summary>
        /// Renews the signed-in user's session on the server and reads the user (and its licenses)
        /// back; the programs call it at start and on request.
        /// </summary>
        public async Task<bool> UpdateUserSession()
        {
            return await MvvmHelpers.TryWithMessage(Container, () => UpdateUserSessionInternal());
        }

        private async Task UpdateUserSessionInternal()
        {
            // CurrentUser is re-read after the renewal, so the derived flags are computed from
            // whatever user the service now holds.
            await UserService.RestoreLogin();
            CurrentUser = UserService.CurrentUser;
        }

        [Command]
        public void ShowLoginForm()
        {
            Container.Resolve<IUINavigationService>().ShowModal(new LoginModel(Container));
        }

        [Command]
        public void ShowRegisterForm()
        {
            Container.Resolve<IUINavigationService>().ShowModal(new RegistrationModel(Container));
        }

        [Command]
        public void ShowProfileForm()
        {
            Container.Resolve<IUINavigationService>().ShowModal(new ProfileModel(Container));
        }

        [Command]
        public void Logout()
        {
            // The returned task is not awaited and not wrapped in TryWithMessage, so the command
            // returns before the service logout ends and CurrentUser changes later.
            LogoutInternal();
        }

        public async Task Login(string email, string password)
        {
            await MvvmHelpers.TryWithMessage(Container, () => LoginInternal(email, password));
        }

        private async Task LoginInternal(string email, string password)
        {
            await UserService.Login(email, password);
            CurrentUser = UserService.CurrentUser;
        }

        private async Task LogoutInternal()
        {
            await UserService.Logout();
            // Whatever user the service holds after logout is copied; null and anonymous both read
            // as logged out.
            CurrentUser = UserService.CurrentUser;
        }

        public async Task<bool> Recover(string email)
        {
            return await MvvmHelpers.TryWithMessage(Container, () => RecoverInternal(email));
        }

        private async Task RecoverInternal(string email)
        {
            // The confirmation appears only once RecoverPassword completes; if it throws, no
            // message shows. CurrentUser is left unchanged either way.
            await UserService.RecoverPassword(email);
            await Container.Resolve<IMessageDialog>().ShowMessageAsync(
                LS.GetString("Account", "PasswordSent", "The password was sent to your e-mail"));
        }

        public async Task Register(RegistrationInfo info)
        {
            await MvvmHelpers.TryWithMessage(Container, () => RegisterInternal(info));
        }

        private async Task RegisterInternal(RegistrationInfo info)
        {
            // Invalid input never reaches the service; only an error message is shown and
            // CurrentUser is kept.
            if (info.Validate())
            {
                await UserService.Register(info);
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(
                    LS.GetString("Account", "Registered", "You was successfully registered as Grapholite user!"));
                CurrentUser = UserService.CurrentUser;
            }
            else
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(LS.GetString("Account", "ErrorsInForm", "There are errors in the form"));
        }

        public async Task<bool> SendFeedback(string text)
        {
            // Sends the current user's name and e-mail with the text, so CurrentUser must be set;
            // nothing is re-read afterwards.
            return await MvvmHelpers.TryWithMessage(Container, () => UserService.SendFeedback(CurrentUser.DisplayName, CurrentUser.EMail, text));
        }

        public async Task<bool> ActivateCoupon(string coupon)
        {
            return await MvvmHelpers.TryWithMessage(Container, () => ActivateCouponInternal(coupon));
        }

        private async Task ActivateCouponInternal(string coupon)
        {
            // The product name is fixed here; CurrentUser is re-read afterwards so the coupon's
            // license can change IsTrial and TrialExpired.
            await UserService.ActivateCoupon("Grapholite.Windows8", coupon);
            await Container.Resolve<IMessageDialog>().ShowMessageAsync(
                LS.GetString("Account", "CouponWasActivated", "Coupon was successfully activated. You need to be logged in with your Grapholite account to be able to use full version of Grapholite Diagrams"));
            CurrentUser = UserService.CurrentUser;
        }

        public async Task<bool> ChangePassword(string oldPassword, string newPassword)
        {
            return await MvvmHelpers.TryWithMessage(Container, () => ChangePasswordInternal(oldPassword, newPassword));
        }

        private async Task ChangePasswordInternal(string oldPassword, string newPassword)
        {
            await UserService.ChangePassword(oldPassword, newPassword);
            CurrentUser = UserService.CurrentUser;
        }

        public async Task<bool> ChangeEMail(string password, string newEMail)
        {
            return await MvvmHelpers.TryWithMessage(Container, () => ChangeEMailInternal(password, newEMail));
        }

        private async Task ChangeEMailInternal(string password, string newEMail)
        {
            await UserService.ChangeEMail(password, newEMail);
            CurrentUser = UserService.CurrentUser;
        }

        public async Task<bool> SaveProfile(IUserProfile profile)
        {
            return await MvvmHelpers.TryWithMessage(Container, () => SaveProfileInternal(profile));
        }

        private async Task SaveProfileInternal(IUserProfile profile)
        {
            await UserService.SaveProfile(profile);
            CurrentUser = UserService.CurrentUser;
        }

        public ILicense FindLicense()
        {
            // The "Licenses" application constant lists the product names that count; it is read
            // on every call.
            var allLicenses = Container.Resolve<IApplicationConstants>()["Licenses"] as string[];
            // Requires a non-null CurrentUser, which the flag properties check first. Returns the
            // first license, in GetLicenses order, whose product is listed, or null if none is.
            // With listed products A and B and licenses C then B, the B license is returned.
            return CurrentUser.GetLicenses().Where(l => allLicenses.Contains(l.ProductName)).FirstOrDefault();
        }
    }
}
