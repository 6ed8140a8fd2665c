namespace Belrelio.SaaS
{
    /// <summary>
    /// The profile form, shown by UserModel.ShowProfileForm.
    /// </summary>
    public class ProfileModel : ViewModel
    {
        public ProfileModel(IContainer container)
            : base(container)
        {
        }
    }
}
