/*
 * Turns a WCF RegistrationServiceClient, which reports results through Completed events, into
 * awaitable Task methods. Each call goes through Execute, which creates a WaitTask and passes it
 * to the client's matching Async method as the user state. Execute then awaits the WaitTask's
 * completion source. The Completed handlers wired in the constructor hand their event args to
 * WaitTask.SetResult. SetResult finds the WaitTask again through UserState and completes it with a
 * cancellation, the error, or the args' Result value, which the caller casts to the type it
 * expects.
 */
using Belrelio.SaaS;
using Belrelio.Web.Service.Registration;
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Reflection;
using System.ServiceModel.Channels;
using Zenveria.Diagrams.UI.Android.Registration;
using RegistrationInfo = Belrelio.Web.Service.Registration.RegistrationInfo;

namespace Belrelio.Diagrams.UI.WebService
{
    public partial class RegistrationServiceAsync
    {
        /// <summary>
        /// One client is shared by every call, and its Completed handlers are subscribed once, in
        /// the constructor.
        /// </summary>
        RegistrationServiceClient client;

        public RegistrationServiceAsync()
        {
            // The address comes from BELRELIO_REGISTRATION_SERVICE, as for the desktop's client.
            EndpointAddress endpoint = new EndpointAddress(Environment.GetEnvironmentVariable("BELRELIO_REGISTRATION_SERVICE") ?? "https://registration.example/Services/RegistrationService.svc");

            // Construct a CustomBinding that contains a binary message encoding element
            //  and an HTTP transport element (HTTPS for an https address).

            CustomBinding binding = new CustomBinding();
            // The encoding element is added before the transport element, because a custom
            // binding's transport element must come last.
            binding.Elements.Add(new BinaryMessageEncodingBindingElement());
            // Chooses the HTTPS transport only when the endpoint scheme is https, and plain HTTP
            // otherwise. HttpsTransportBindingElement derives from HttpTransportBindingElement, so
            // one variable can hold either.
            HttpTransportBindingElement httpsTransportBindingElement = endpoint.Uri.Scheme == Uri.UriSchemeHttps ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();

            // Define the Maximum Received Message Size  
            httpsTransportBindingElement.MaxReceivedMessageSize = 2147483647;

            // Define the Maximum Buffer Size 
            httpsTransportBindingElement.MaxBufferSize = Int32.MaxValue;

            // Allow cookies
            httpsTransportBindingElement.AllowCookies = true;

            // Add Binding element to Binding object 
            binding.Elements.Add(httpsTransportBindingElement);
            TimeSpan timeout = TimeSpan.FromSeconds(30);
            // The chained assignment gives the receive, open and send timeouts the same 30-second
            // value.
            binding.ReceiveTimeout = binding.OpenTimeout = binding.SendTimeout = timeout;
            client = new RegistrationServiceClient(binding, endpoint);
            // Each Completed event in use needs a handler. Without one, the call's WaitTask is
            // never completed and its await never returns.
            client.ChangeEmailCompleted += Client_ChangeEmailCompleted;
            client.ChangePasswordCompleted += Client_ChangePasswordCompleted;
            client.ChangeUserProfileCompleted += Client_ChangeUserProfileCompleted;
            client.ExcludeUserFromSubscriptionCompleted += Client_ExcludeUserFromSubscriptionCompleted;
            client.GetCurrentSessionCompleted += Client_GetCurrentSessionCompleted;
            client.GetCurrentSessionWithComputerIdCompleted += Client_GetCurrentSessionWithComputerIdCompleted;
            client.GetSubscriptionsCompleted += Client_GetSubscriptionsCompleted;
            client.GetSubscriptionUsersCompleted += Client_GetSubscriptionUsersCompleted;
            client.IncluleUserToSubscriptionCompleted += Client_IncluleUserToSubscriptionCompleted;
            client.LoginCompleted += Client_LoginCompleted;
            client.LoginWithComputerIdCompleted += Client_LoginWithComputerIdCompleted;
            client.LogoutCompleted += Client_LogoutCompleted;
            client.RecoverPasswordCompleted += Client_RecoverPasswordCompleted;
            client.RegisterCompleted += Client_RegisterCompleted;
            client.RegisterCouponeCompleted += Client_RegisterCouponeCompleted;
            client.RegisterStoreProductCompleted += Client_RegisterStoreProductCompleted;
            client.RestoreSessionCompleted += Client_RestoreSessionCompleted;
            client.RestoreSessionWithComputerIdCompleted += Client_RestoreSessionWithComputerIdCompleted;
            client.SendEmailToSupportCompleted += Client_SendEmailToSupportCompleted;
            client.WriteLogCompleted += Client_WriteLogCompleted;
        }
        internal async Task<User> RegisterAsync(RegistrationInfo registrationInfo, string applicationName)
        {
            // The value comes from the Result property of RegisterCompletedEventArgs, which
            // Execute returns as an object and this method casts to User.
            return (User)await Execute((t) => client.RegisterAsync(registrationInfo, applicationName, t));
        }
        internal async Task RecoverPasswordAsync(string email)
        {
            // No result is needed, but awaiting still turns a server error or a cancellation into
            // an exception for the caller.
            await Execute((t) => client.RecoverPasswordAsync(email, t));
        }
        internal async Task SendEmailToSupportAsync(string userName, string userEMail, string subject, string body)
        {
            await Execute((t) => client.SendEmailToSupportAsync(userName, userEMail, subject, body, t));
        }
        internal async Task LogoutAsync()
        {
            await Execute((t) => client.LogoutAsync(t));
        }
        internal async Task RegisterCouponeAsync(string productName, string couponCode)
        {
            await Execute((t) => client.RegisterCouponeAsync(productName, couponCode, t));
        }
        internal async Task<SessionInfo> GetCurrentSessionAsync()
        {
            return (SessionInfo)await Execute((t) => client.GetCurrentSessionAsync(t));
        }
        internal async Task<SessionInfo> RestoreSessionAsync(Guid id, int userId)
        {
            return (SessionInfo)await Execute((t) => client.RestoreSessionAsync(id, userId, t));
        }

        public async Task<User> LoginAsync(string email, string password)
        {
            // Every login passes true as the third argument of the client's LoginAsync.
            return (User)await Execute((t) => client.LoginAsync(email, password, true, t));
        }

        public async Task WriteLog(string logName, string info)
        {
            await Execute((t) => client.WriteLogAsync(logName, info, t));
        }

        public async Task SendEmailToSupport(string userName, string email, string subject, string body)
        {
            await Execute((t) => client.SendEmailToSupportAsync(userName, email, subject, body, t));
        }
        public async Task<SessionInfo> RestoreSessionWithId(Guid sessionId, int userId, string computerId)
        {
            // Uses the session-restore call that takes a computer id, unlike RestoreSessionAsync.
            return (SessionInfo)await Execute((t) => client.RestoreSessionWithComputerIdAsync(sessionId, userId, computerId, t));
        }
        public async Task ChangeEmailAsync(string password, string email)
        {
            await Execute((t) => client.ChangeEmailAsync(password, email, t));
        }
        public async Task ChangePasswordAsync(string oldPassword, string newPassword)
        {
            await Execute((t) => client.ChangePasswordAsync(oldPassword, newPassword, t));
        }
        public async Task ChangeUserProfileAsync(UserProfile userProfile)
        {
            await Execute((t) => client.ChangeUserProfileAsync(userProfile, t));
        }
        public async Task ExcludeUserFromSubscriptionAsync(string productName, int userId)
        {
            await Execute((t) => client.ExcludeUserFromSubscriptionAsync(productName, userId, t));
        }
        public async Task<SessionInfo> ExcludeUserFromSubscriptionAsync()
        {
            return (SessionInfo)await Execute((t) => client.GetCurrentSessionAsync(t));
        }

        /// <summary>
        /// Each handler only forwards its args. The UserState inside them identifies the pending
        /// call, so calls running at the same time each complete their own WaitTask.
        /// </summary>
        private void Client_WriteLogCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_SendEmailToSupportCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_RestoreSessionWithComputerIdCompleted(object sender, RestoreSessionWithComputerIdCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_RegisterStoreProductCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_RegisterCouponeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_RegisterCompleted(object sender, RegisterCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_LoginWithComputerIdCompleted(object sender, LoginWithComputerIdCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_IncluleUserToSubscriptionCompleted(object sender, IncluleUserToSubscriptionCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_GetSubscriptionUsersCompleted(object sender, GetSubscriptionUsersCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_GetSubscriptionsCompleted(object sender, GetSubscriptionsCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_GetCurrentSessionWithComputerIdCompleted(object sender, GetCurrentSessionWithComputerIdCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_GetCurrentSessionCompleted(object sender, GetCurrentSessionCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_ExcludeUserFromSubscriptionCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private 

            void Client_ChangeUserProfileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_ChangePasswordCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_ChangeEmailCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_LogoutCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_RecoverPasswordCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_RestoreSessionCompleted(object sender, RestoreSessionCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        private void Client_LoginCompleted(object sender, LoginCompletedEventArgs e)
        {
            WaitTask.SetResult(e);
        }

        /// <summary>
        /// The action must pass the given WaitTask as the client call's user state. Otherwise
        /// SetResult finds no WaitTask in UserState, and this await is not completed through it.
        /// </summary>
        private async Task<object> Execute(Action<WaitTask> a)
        {
            WaitTask t = new WaitTask();
            a(t);
            return await t.Execute();
        }
        /// <summary>
        /// Links one event-based client call to a Task. Each call gets its own instance, which the
        /// static SetResult completes.
        /// </summary>
        public class WaitTask : IDisposable
        {
            /// <summary>
            /// Can be completed only once. A second SetResult, SetException or SetCanceled throws
            /// InvalidOperationException.
            /// </summary>
            protected TaskCompletionSource<object> t;

            public WaitTask()
            {
                t = new TaskCompletionSource<object>();
            }
            public void SetCanceled()
            {
                t.SetCanceled();
            }
            public void SetException(Exception e)
            {
                t.SetException(e);
            }
            /// <summary>
            /// It is static, so the shared Completed handlers can call it without knowing which
            /// call finished. The WaitTask is recovered from UserState.
            /// </summary>
            public static void SetResult(AsyncCompletedEventArgs e)
            {
                WaitTask wt = e.UserState as WaitTask;
                // Cancellation is checked before Error, so a cancelled call ends in a cancelled
                // task, and awaiting it throws TaskCanceledException even if Error is also set.
                if (e.Cancelled)
                    wt.SetCanceled();
                else if (e.Error != null)
                    wt.SetException(e.Error);
                else
                {
                    // Typed args such as LoginCompletedEventArgs expose a Result property, but
                    // plain AsyncCompletedEventArgs do not. Calls like LogoutAsync therefore
                    // complete with null.
                    PropertyInfo p = e.GetType().GetProperty("Result");
                    if (p != null)
                    {
                        // The value is read through reflection, so one method serves every args
                        // type. For example, a login's Result is returned as an object and cast to
                        // User by LoginAsync.
                        object result = p.GetValue(e);
                        wt.t.SetResult(result);
                    }
                    else
                        wt.t.SetResult(null);
                }
            }

            public async Task<object> Execute()
            {
                // Awaiting rethrows the exception passed to SetException, so the server's error
                // reaches the caller of the public method.
                return await t.Task;
            }

            public void Dispose()
            {
                // Drops the completion source, so Execute and the Set methods can no longer be
                // used on this instance afterwards.
                t = null;
            }
        }
    }
}
