using System.Threading.Tasks;

namespace Belrelio.SaaS
{
    /// <summary>
    /// The registration form, shown by UserModel.ShowRegisterForm.
    /// </summary>
    public class RegistrationModel : AccountFormModel
    {
        public RegistrationModel(IContainer container)
            : base(container)
        {
            Strings = new RegistrationStrings();
            Model = new RegistrationForm();
        }

        public override string Title
        {
            get { return LS.GetString("Account", "Register", "Register"); }
        }

        public RegistrationStrings Strings { get; private set; }

        /// <summary>
        /// What the form is filled with.
        /// </summary>
        public RegistrationForm Model { get; private set; }

        /// <summary>
        /// Registers the e-mail, password and full name once the password was typed the same twice.
        /// </summary>
        public override async Task<bool> Apply()
        {
            if (Model.Password != Model.ConfirmPassword)
            {
                return await Refuse("PasswordsDiffer", "The passwords do not match");
            }
            await UserModel.Register(new RegistrationInfo() { EMail = Model.Email, Password = Model.Password, DisplayName = Model.FullName });
            return UserModel.IsLoggedIn;
        }
    }

    /// <summary>
    /// What the registration form is filled with.
    /// </summary>
    public class RegistrationForm
    {
        public string Login { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string FullName { get; set; }
    }

    /// <summary>
    /// The captions of the registration form, from the "Account" section of the localized strings.
    /// </summary>
    public class RegistrationStrings
    {
        public string Login => UserStrings.Get(nameof(Login), "Login");

        public string Email => UserStrings.Get(nameof(Email), "E-mail");

        public string Password => UserStrings.Get(nameof(Password), "Password");

        public string ConfirmPassword => UserStrings.Get(nameof(ConfirmPassword), "Confirm password");

        public string FullName => UserStrings.Get(nameof(FullName), "Full name");
    }
}
