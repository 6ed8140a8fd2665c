using System.Threading.Tasks;

namespace Belrelio.SaaS
{
    /// <summary>
    /// Changes the signed-in user's password; the new one is typed twice.
    /// </summary>
    public class ChangePasswordModel : AccountFormModel
    {
        public ChangePasswordModel(IContainer container)
            : base(container)
        {
            Texts = new ChangePasswordTexts();
            Data = new ChangePasswordData();
        }

        public override string Title
        {
            get { return LS.GetString("Account", "ChangePassword", "Change password"); }
        }

        public ChangePasswordTexts Texts { get; private set; }

        public ChangePasswordData Data { get; private set; }

        public override async Task<bool> Apply()
        {
            if (Data.NewPassword != Data.ConfirmPassword)
            {
                return await Refuse("PasswordsDiffer", "The passwords do not match");
            }
            return await UserModel.ChangePassword(Data.CurrentPassword, Data.NewPassword);
        }
    }

    /// <summary>
    /// What the change password form is filled with.
    /// </summary>
    public class ChangePasswordData
    {
        public string CurrentPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }

    /// <summary>
    /// The captions of the change password form, from the "Account" section of the localized strings.
    /// </summary>
    public class ChangePasswordTexts
    {
        public string CurrentPassword => UserStrings.Get(nameof(CurrentPassword), "Current password");

        public string NewPassword => UserStrings.Get(nameof(NewPassword), "New password");

        public string ConfirmPassword => UserStrings.Get(nameof(ConfirmPassword), "Confirm password");
    }
}
