/*
 * Lists and edits the members of the signed-in user's subscription through UserModel.UserService.
 * The constructor reads the license once. SubscriptionName is the key that every service call
 * passes. When there is no user or license, SubscriptionName stays null, the list stays empty and
 * both commands are disabled. Each service call runs inside MvvmHelpers.TryWithMessage, and Users
 * is changed only after the call has returned.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Belrelio.Core.Mvvm;

namespace Belrelio.SaaS
{
    /// <summary>
    /// The users of the signed-in user's subscription: its admin adds users by e-mail and removes
    /// them; the service decides who may.
    /// </summary>
    public class SubscriptionManagerModel : ViewModel, IViewModelWithTitle
    {
        private IUserInfo selectedUser;

        public SubscriptionManagerModel(IContainer container)
            : base(container)
        {
            Strings = new SubscriptionStrings();
            // FindLicense is asked only for a signed-in user, so a guest gets no license and an
            // empty form.
            var license = UserModel.IsLoggedIn ? UserModel.FindLicense() : null;
            if (license != null)
            {
                SubscriptionName = license.ProductName;
                ExpirationDate = license.ExpirationDate;
                // Not awaited: the list fills once the service answers.
                LoadUsers();
            }
        }

        private UserModel UserModel
        {
            get { return Container.Resolve<UserModel>(); }
        }

        public string Title
        {
            get { return LS.GetString("Account", "Subscription", "Subscription"); }
        }

        public SubscriptionStrings Strings { get; private set; }

        /// <summary>
        /// The product of the subscription; null when the user holds none.
        /// </summary>
        public string SubscriptionName { get; private set; }

        public DateTime ExpirationDate { get; private set; }

        public ObservableCollection<IUserInfo> Users { get; } = new ObservableCollection<IUserInfo>();

        public IUserInfo SelectedUser
        {
            get { return selectedUser; }
            set
            {
                SetProperty(ref selectedUser, value);
                // Re-evaluates RemoveUserIsEnabled, which depends on the selection.
                UpdateCommands();
            }
        }

        public string NewUserEmail { get; set; }

        /// <summary>
        /// Replaces the list as a whole, and the old entries are cleared only after the service has
        /// returned the new ones. If the call throws, the previous list stays in place.
        /// </summary>
        public async Task LoadUsers()
        {
            await MvvmHelpers.TryWithMessage(Container, async () =>
            {
                var users = await UserModel.UserService.GetSubscriptionUsers(SubscriptionName);
                Users.Clear();
                foreach (var user in users)
                {
                    Users.Add(user);
                }
            });
        }

        [Command]
        public async void AddUser()
        {
            await MvvmHelpers.TryWithMessage(Container, async () =>
            {
                // The entry the service returns is appended as is. NewUserEmail is not cleared,
                // and duplicates are not checked here.
                Users.Add(await UserModel.UserService.IncluleUserToSubscription(SubscriptionName, NewUserEmail));
            });
        }

        public bool AddUserIsEnabled()
        {
            // Depends only on the subscription, so an empty NewUserEmail is still sent.
            return SubscriptionName != null;
        }

        [Command]
        public async void RemoveUser()
        {
            // The selection is captured before the await, so the user sent to the service is the
            // one removed from the list, even if the selection changes meanwhile.
            var user = SelectedUser;
            await MvvmHelpers.TryWithMessage(Container, async () =>
            {
                await UserModel.UserService.ExcludeUserFromSubscription(SubscriptionName, user.Id);
                Users.Remove(user);
            });
        }

        public bool RemoveUserIsEnabled()
        {
            // Needs both a subscription and a selected user, since RemoveUser reads user.Id.
            return SubscriptionName != null && SelectedUser != null;
        }
    }

    /// <summary>
    /// The captions of the subscription form, from the "Account" section of the localized strings.
    /// </summary>
    public class SubscriptionStrings
    {
        public string SubscriptionLabel => UserStrings.Get(nameof(SubscriptionLabel), "Subscription");

        public string ExpirationLabel => UserStrings.Get(nameof(ExpirationLabel), "Expires");

        public string UsersLabel => UserStrings.Get(nameof(UsersLabel), "Users");

        public string RemoveUser => UserStrings.Get(nameof(RemoveUser), "Remove user");

        public string AddUserLabel => UserStrings.Get(nameof(AddUserLabel), "Add a user");

        public string Email => UserStrings.Get(nameof(Email), "E-mail");

        public string AddUser => UserStrings.Get(nameof(AddUser), "Add user");
    }
}
