namespace Belrelio.SaaS
{
    /// <summary>
    /// The log-in form, shown by UserModel.ShowLoginForm.
    /// </summary>
    public class LoginModel : ViewModel
    {
        public LoginModel(IContainer container)
            : base(container)
        {
        }
    }
}
