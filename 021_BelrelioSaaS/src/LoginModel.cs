using System.Threading.Tasks;

namespace Belrelio.SaaS
{
    /// <summary>
    /// The log-in form, shown by UserModel.ShowLoginForm.
    /// </summary>
    public class LoginModel : AccountFormModel
    {
        public LoginModel(IContainer container)
            : base(container)
        {
        }

        public override string Title
        {
            get { return LS.GetString("Account", "Login", "Log in"); }
        }

        public string EMail { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Signed in when the service took the e-mail and password.
        /// </summary>
        public override async Task<bool> Apply()
        {
            await UserModel.Login(EMail, Password);
            return UserModel.IsLoggedIn;
        }

        /// <summary>
        /// The forgotten password link: shows the recover form.
        /// </summary>
        [Command]
        public void Recover()
        {
            Container.Resolve<IUINavigationService>().ShowModal(new RecoverPasswordModel(Container) { Login = EMail });
        }
    }
}
