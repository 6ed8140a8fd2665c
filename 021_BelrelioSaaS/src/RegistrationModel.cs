namespace Belrelio.SaaS
{
    /// <summary>
    /// The registration form, shown by UserModel.ShowRegisterForm.
    /// </summary>
    public class RegistrationModel : ViewModel
    {
        public RegistrationModel(IContainer container)
            : base(container)
        {
        }
    }
}
