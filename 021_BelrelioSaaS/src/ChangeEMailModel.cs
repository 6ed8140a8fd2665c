using System.Threading.Tasks;

namespace Belrelio.SaaS
{
    /// <summary>
    /// Changes the signed-in user's e-mail; the new one is typed twice, with the password.
    /// </summary>
    public class ChangeEMailModel : AccountFormModel
    {
        public ChangeEMailModel(IContainer container)
            : base(container)
        {
            Labels = new ChangeEMailLabels();
            Data = new ChangeEMailData();
        }

        public override string Title
        {
            get { return LS.GetString("Account", "ChangeEMail", "Change e-mail"); }
        }

        public ChangeEMailLabels Labels { get; private set; }

        public ChangeEMailData Data { get; private set; }

        public override async Task<bool> Apply()
        {
            if (Data.NewEMail != Data.ConfirmEMail)
            {
                return await Refuse("EMailsDiffer", "The e-mails do not match");
            }
            return await UserModel.ChangeEMail(Data.Password, Data.NewEMail);
        }
    }

    /// <summary>
    /// What the change e-mail form is filled with.
    /// </summary>
    public class ChangeEMailData
    {
        public string NewEMail { get; set; }
        public string ConfirmEMail { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// The captions of the change e-mail form, from the "Account" section of the localized strings.
    /// </summary>
    public class ChangeEMailLabels
    {
        public string NewEMail => UserStrings.Get(nameof(NewEMail), "New e-mail");

        public string ConfirmEMail => UserStrings.Get(nameof(ConfirmEMail), "Confirm e-mail");

        public string Password => UserStrings.Get(nameof(Password), "Password");
    }
}
