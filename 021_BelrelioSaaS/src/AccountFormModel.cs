using System.Collections.Generic;
using System.Threading.Tasks;
using Belrelio.Core.Mvvm;

namespace Belrelio.SaaS
{
    /// <summary>
    /// A form of the user's account shown as a dialog: OK runs the form's job through the
    /// UserModel and closes the dialog once the job succeeded; Cancel closes it.
    /// </summary>
    public abstract class AccountFormModel : ViewModel, IViewModelWithTitle, IViewModelWithButtons
    {
        protected AccountFormModel(IContainer container)
            : base(container)
        {
        }

        public abstract string Title { get; }

        protected UserModel UserModel
        {
            get { return Container.Resolve<UserModel>(); }
        }

        /// <summary>
        /// Runs the form's job; false when it failed (the message was shown) or the form was not
        /// filled in right.
        /// </summary>
        public abstract Task<bool> Apply();

        [Command]
        public async void Ok()
        {
            if (await Apply())
            {
                Container.Resolve<IUINavigationService>().CloseModal();
            }
        }

        [Command]
        public void Cancel()
        {
            Container.Resolve<IUINavigationService>().CloseModal();
        }

        public virtual IList<ViewModelButtonDescriptor> GetButtons()
        {
            return new List<ViewModelButtonDescriptor>()
            {
                new ViewModelButtonDescriptor(LS.GetString("Account", "ButtonOk", "OK"), Commands["Ok"], true),
                new ViewModelButtonDescriptor(LS.GetString("Account", "ButtonCancel", "Cancel"), Commands["Cancel"])
            };
        }

        /// <summary>
        /// Shows a message about the form and returns false, for the checks before a job.
        /// </summary>
        protected async Task<bool> Refuse(string name, string message)
        {
            await Container.Resolve<IMessageDialog>().ShowMessageAsync(LS.GetString("Account", name, message));
            return false;
        }
    }
}
