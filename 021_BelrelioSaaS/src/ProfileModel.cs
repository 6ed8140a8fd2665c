/*
 * Backs the profile dialog by resolving UserModel from the container on each access, so the
 * visibility flags follow the current sign-in state. The display name, by contrast, is copied
 * once, when the form is built. The log-in and register buttons reuse UserModel's own commands.
 * Save passes this model, as an IUserProfile, to UserModel.SaveProfile.
 */
using System.Windows.Input;
using Belrelio.Core.Mvvm;

namespace Belrelio.SaaS
{
    /// <summary>
    /// The profile form, shown by UserModel.ShowProfileForm: the signed-in user edits the display
    /// name; a guest is asked to log in or register.
    /// </summary>
    public class ProfileModel : ViewModel, IViewModelWithTitle, IUserProfile
    {
        public ProfileModel(IContainer container)
            : base(container)
        {
            // A guest starts with a null name, and the name is not read again if the user signs in
            // while the form is open.
            DisplayName = UserModel.IsLoggedIn ? UserModel.CurrentUser.DisplayName : null;
        }

        private UserModel UserModel
        {
            get { return Container.Resolve<UserModel>(); }
        }

        public string Title
        {
            get { return LS.GetString("Account", "DisplayName", "Name"); }
        }

        public string DisplayName { get; set; }

        /// <summary>
        /// IsMessageVisible and IsSaveButtonVisible are exact opposites, so the view shows either
        /// the guest message or the save button, never both.
        /// </summary>
        public bool IsMessageVisible
        {
            get { return !UserModel.IsLoggedIn; }
        }

        public string InfoText
        {
            get { return LS.GetString("Account", "NotLoggedIn", "You are not logged in"); }
        }

        public bool IsSaveButtonVisible
        {
            get { return UserModel.IsLoggedIn; }
        }

        public string LoginButtonText
        {
            get { return LS.GetString("Account", "Login", "Log in"); }
        }

        public string RegisterButtonText
        {
            get { return LS.GetString("Account", "Register", "Register"); }
        }

        public string SaveButtonText
        {
            get { return LS.GetString("Account", "Save", "Save"); }
        }

        public ICommand LoginCommandExecute
        {
            get { return UserModel.Commands["ShowLoginForm"]; }
        }

        public ICommand RegisterCommandExecute
        {
            get { return UserModel.Commands["ShowRegisterForm"]; }
        }

        public ICommand SaveCommandExecute
        {
            get { return Commands["Save"]; }
        }

        [Command]
        public async void Save()
        {
            await UserModel.SaveProfile(this);
        }
    }
}
