using System.Collections.Generic;
using System.Threading.Tasks;

namespace Belrelio.SaaS
{
    /// <summary>
    /// Account operations; CurrentUser is expected to reflect the result once each task completes.
    /// </summary>
    public interface IUserService
    {
        IUser CurrentUser { get; }
        /// <summary>
        /// UserModel calls this at construction, before reading CurrentUser.
        /// </summary>
        Task RestoreLastUser();
        /// <summary>
        /// Renews the session of a signed-in user on the server; a guest session is left as it is.
        /// </summary>
        Task RestoreLogin();
        Task Login(string email, string password);
        Task Logout();
        Task Register(IRegistrationInfo info);
        Task RecoverPassword(string email);
        Task ChangePassword(string oldPassword, string newPassword);
        Task ChangeEMail(string password, string newEMail);
        Task SaveProfile(IUserProfile profile);

        Task SendFeedback(string userName, string userEMail, string text);

        /// <summary>
        /// productName selects which product the coupon applies to.
        /// </summary>
        Task ActivateCoupon(string productName, string couponCode);

        /// <summary>
        /// Subscription membership is managed per product name; users are added by login and
        /// removed by Id.
        /// </summary>
        Task<IList<IUserInfo>> GetSubscriptionUsers(string productName);
        Task<IUserInfo> IncluleUserToSubscription(string productName, string userLogin);
        Task ExcludeUserFromSubscription(string productName, int userId);
    }
}
