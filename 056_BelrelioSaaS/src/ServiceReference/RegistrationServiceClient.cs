namespace ServiceReference {
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    /// <summary>
    /// Client of the registration service: binary messages over HTTP(S), with the cookies that hold
    /// the server's session. The address is read from the BELRELIO_REGISTRATION_SERVICE environment
    /// variable, else the hosted service's address is used.
    /// </summary>
    public partial class RegistrationServiceClient : ClientBase<RegistrationService> {
        
        public RegistrationServiceClient() : 
                base(GetDefaultBinding(), GetDefaultEndpointAddress()) {
        }
        
        private static EndpointAddress GetDefaultEndpointAddress() {
            // Only an unset variable falls back to the hosted address. GetDefaultBinding reads the
            // variable again, so the binding and the address are built from two separate reads.
            return new EndpointAddress(Environment.GetEnvironmentVariable("BELRELIO_REGISTRATION_SERVICE") ?? "https://registration.example/Services/RegistrationService.svc");
        }
        
        /// <summary>
        /// The address must have the same scheme as the transport chosen here. An https address
        /// paired with the plain HTTP element would not open.
        /// </summary>
        private static Binding GetDefaultBinding() {
            // The transport follows the scheme of the address, so a plain http address works too.
            HttpTransportBindingElement transport = GetDefaultEndpointAddress().Uri.Scheme == Uri.UriSchemeHttps ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();
            // Both limits are raised to the same value, so large replies such as user lists are
            // not rejected at the default limit.
            transport.MaxReceivedMessageSize = int.MaxValue;
            transport.MaxBufferSize = int.MaxValue;
            // Without cookies, each call would reach the server without its session, so the
            // account and session calls would not see an earlier login.
            transport.AllowCookies = true;
            CustomBinding result = new CustomBinding(new BinaryMessageEncodingBindingElement(), transport);
            // A call that is not done within 30 seconds faults its task with a TimeoutException.
            result.ReceiveTimeout = result.OpenTimeout = result.SendTimeout = TimeSpan.FromSeconds(30);
            return result;
        }
        
        /// <summary>
        /// Each method only forwards to the channel. Faults, timeouts and communication errors
        /// surface when the returned task is awaited.
        /// </summary>
        public System.Threading.Tasks.Task<SessionInfo> GetCurrentSessionAsync() {
            return base.Channel.GetCurrentSessionAsync();
        }
        
        public System.Threading.Tasks.Task<SessionInfo> RestoreSessionAsync(System.Guid sessionId, int userId) {
            return base.Channel.RestoreSessionAsync(sessionId, userId);
        }
        
        public System.Threading.Tasks.Task<User> LoginAsync(string email, string password, bool rememberMe) {
            return base.Channel.LoginAsync(email, password, rememberMe);
        }
        
        public System.Threading.Tasks.Task LogoutAsync() {
            return base.Channel.LogoutAsync();
        }
        
        public System.Threading.Tasks.Task<User> RegisterAsync(RegistrationInfo info, string applicationName) {
            return base.Channel.RegisterAsync(info, applicationName);
        }
        
        public System.Threading.Tasks.Task ChangePasswordAsync(string oldPassword, string newPassword) {
            return base.Channel.ChangePasswordAsync(oldPassword, newPassword);
        }
        
        public System.Threading.Tasks.Task RecoverPasswordAsync(string email) {
            return base.Channel.RecoverPasswordAsync(email);
        }
        
        public System.Threading.Tasks.Task SendEmailToSupportAsync(string userName, string email, string subject, string body) {
            return base.Channel.SendEmailToSupportAsync(userName, email, subject, body);
        }
        
        public System.Threading.Tasks.Task ChangeEmailAsync(string password, string newEmail) {
            return base.Channel.ChangeEmailAsync(password, newEmail);
        }
        
        public System.Threading.Tasks.Task ChangeUserProfileAsync(UserProfile userProfile) {
            return base.Channel.ChangeUserProfileAsync(userProfile);
        }
        
        public System.Threading.Tasks.Task RegisterCouponeAsync(string productName, string couponeCode) {
            return base.Channel.RegisterCouponeAsync(productName, couponeCode);
        }
        
        public System.Threading.Tasks.Task<User[]> GetSubscriptionUsersAsync(string productName) {
            return base.Channel.GetSubscriptionUsersAsync(productName);
        }
        
        public System.Threading.Tasks.Task<User> IncluleUserToSubscriptionAsync(string productName, string userLogin) {
            return base.Channel.IncluleUserToSubscriptionAsync(productName, userLogin);
        }
        
        public System.Threading.Tasks.Task ExcludeUserFromSubscriptionAsync(string productName, int userId) {
            return base.Channel.ExcludeUserFromSubscriptionAsync(productName, userId);
        }
    }
}
