using System.Threading.Tasks;
using Belrelio.Web.Service.Registration;

namespace Belrelio.Diagrams.UI.WebService
{
    /// <summary>
    /// The subscription calls that UserServiceServiceBase makes, awaited like the others.
    /// </summary>
    public partial class RegistrationServiceAsync
    {
        /// <summary>
        /// The cast gives null for a null result and throws if Execute returns another type.
        /// </summary>
        public async Task<User[]> GetSubscriptionUsersAsync(string productName)
        {
            return (User[])await Execute((t) => client.GetSubscriptionUsersAsync(productName, t));
        }

        public async Task<User> IncluleUserToSubscriptionAsync(string productName, string userLogin)
        {
            return (User)await Execute((t) => client.IncluleUserToSubscriptionAsync(productName, userLogin, t));
        }
    }
}
