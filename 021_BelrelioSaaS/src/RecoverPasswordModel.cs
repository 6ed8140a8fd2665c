using System.Threading.Tasks;

namespace Belrelio.SaaS
{
    /// <summary>
    /// Sends a forgotten password to the e-mail typed in.
    /// </summary>
    public class RecoverViewModel : AccountFormModel
    {
        public RecoverViewModel(IContainer container)
            : base(container)
        {
            Strings = new RecoverStrings();
        }

        public override string Title
        {
            get { return LS.GetString("Account", "RecoverPassword", "Recover password"); }
        }

        public RecoverStrings Strings { get; private set; }

        /// <summary>
        /// The e-mail the user logs in with.
        /// </summary>
        public string Login { get; set; }

        public override async Task<bool> Apply()
        {
            return await UserModel.Recover(Login);
        }
    }

    /// <summary>
    /// The recover form under the name that the programs route to its view.
    /// </summary>
    public class RecoverPasswordModel : RecoverViewModel
    {
        public RecoverPasswordModel(IContainer container)
            : base(container)
        {
        }
    }

    /// <summary>
    /// The captions of the recover form, from the "Account" section of the localized strings.
    /// </summary>
    public class RecoverStrings
    {
        public string Login => UserStrings.Get(nameof(Login), "E-mail");
    }
}
