namespace Belrelio.SaaS.Xaml.UserServices {
    using System;
    using Belrelio.Core.Common;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="UserServices.RegistrationService")]
    public interface RegistrationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RegisterStoreProduct", ReplyAction="urn:RegistrationService/RegisterStoreProductResponse")]
        void RegisterStoreProduct(string productName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RegisterStoreProduct", ReplyAction="urn:RegistrationService/RegisterStoreProductResponse")]
        System.Threading.Tasks.Task RegisterStoreProductAsync(string productName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RegisterCoupone", ReplyAction="urn:RegistrationService/RegisterCouponeResponse")]
        void RegisterCoupone(string productName, string couponeCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RegisterCoupone", ReplyAction="urn:RegistrationService/RegisterCouponeResponse")]
        System.Threading.Tasks.Task RegisterCouponeAsync(string productName, string couponeCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetSubscriptions", ReplyAction="urn:RegistrationService/GetSubscriptionsResponse")]
        Subscription[] GetSubscriptions();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetSubscriptions", ReplyAction="urn:RegistrationService/GetSubscriptionsResponse")]
        System.Threading.Tasks.Task<Subscription[]> GetSubscriptionsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetSubscriptionUsers", ReplyAction="urn:RegistrationService/GetSubscriptionUsersResponse")]
        User[] GetSubscriptionUsers(string productName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetSubscriptionUsers", ReplyAction="urn:RegistrationService/GetSubscriptionUsersResponse")]
        System.Threading.Tasks.Task<User[]> GetSubscriptionUsersAsync(string productName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/IncluleUserToSubscription", ReplyAction="urn:RegistrationService/IncluleUserToSubscriptionResponse")]
        User IncluleUserToSubscription(string productName, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/IncluleUserToSubscription", ReplyAction="urn:RegistrationService/IncluleUserToSubscriptionResponse")]
        System.Threading.Tasks.Task<User> IncluleUserToSubscriptionAsync(string productName, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ExcludeUserFromSubscription", ReplyAction="urn:RegistrationService/ExcludeUserFromSubscriptionResponse")]
        void ExcludeUserFromSubscription(string productName, int userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ExcludeUserFromSubscription", ReplyAction="urn:RegistrationService/ExcludeUserFromSubscriptionResponse")]
        System.Threading.Tasks.Task ExcludeUserFromSubscriptionAsync(string productName, int userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetCurrentSessionWithComputerId", ReplyAction="urn:RegistrationService/GetCurrentSessionWithComputerIdResponse")]
        SessionInfo GetCurrentSessionWithComputerId(string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetCurrentSessionWithComputerId", ReplyAction="urn:RegistrationService/GetCurrentSessionWithComputerIdResponse")]
        System.Threading.Tasks.Task<SessionInfo> GetCurrentSessionWithComputerIdAsync(string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetCurrentSession", ReplyAction="urn:RegistrationService/GetCurrentSessionResponse")]
        SessionInfo GetCurrentSession();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetCurrentSession", ReplyAction="urn:RegistrationService/GetCurrentSessionResponse")]
        System.Threading.Tasks.Task<SessionInfo> GetCurrentSessionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RestoreSessionWithComputerId", ReplyAction="urn:RegistrationService/RestoreSessionWithComputerIdResponse")]
        SessionInfo RestoreSessionWithComputerId(System.Guid sessionId, int userId, string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RestoreSessionWithComputerId", ReplyAction="urn:RegistrationService/RestoreSessionWithComputerIdResponse")]
        System.Threading.Tasks.Task<SessionInfo> RestoreSessionWithComputerIdAsync(System.Guid sessionId, int userId, string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RestoreSession", ReplyAction="urn:RegistrationService/RestoreSessionResponse")]
        SessionInfo RestoreSession(System.Guid sessionId, int userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RestoreSession", ReplyAction="urn:RegistrationService/RestoreSessionResponse")]
        System.Threading.Tasks.Task<SessionInfo> RestoreSessionAsync(System.Guid sessionId, int userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Login", ReplyAction="urn:RegistrationService/LoginResponse")]
        User Login(string email, string password, bool rememberMe);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Login", ReplyAction="urn:RegistrationService/LoginResponse")]
        System.Threading.Tasks.Task<User> LoginAsync(string email, string password, bool rememberMe);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/LoginWithComputerId", ReplyAction="urn:RegistrationService/LoginWithComputerIdResponse")]
        User LoginWithComputerId(string email, string password, string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/LoginWithComputerId", ReplyAction="urn:RegistrationService/LoginWithComputerIdResponse")]
        System.Threading.Tasks.Task<User> LoginWithComputerIdAsync(string email, string password, string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Logout", ReplyAction="urn:RegistrationService/LogoutResponse")]
        void Logout();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Logout", ReplyAction="urn:RegistrationService/LogoutResponse")]
        System.Threading.Tasks.Task LogoutAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Register", ReplyAction="urn:RegistrationService/RegisterResponse")]
        User Register(RegistrationInfo info, string applicationName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Register", ReplyAction="urn:RegistrationService/RegisterResponse")]
        System.Threading.Tasks.Task<User> RegisterAsync(RegistrationInfo info, string applicationName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangePassword", ReplyAction="urn:RegistrationService/ChangePasswordResponse")]
        void ChangePassword(string oldPassword, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangePassword", ReplyAction="urn:RegistrationService/ChangePasswordResponse")]
        System.Threading.Tasks.Task ChangePasswordAsync(string oldPassword, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RecoverPassword", ReplyAction="urn:RegistrationService/RecoverPasswordResponse")]
        void RecoverPassword(string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RecoverPassword", ReplyAction="urn:RegistrationService/RecoverPasswordResponse")]
        System.Threading.Tasks.Task RecoverPasswordAsync(string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/SendEmailToSupport", ReplyAction="urn:RegistrationService/SendEmailToSupportResponse")]
        void SendEmailToSupport(string userName, string email, string subject, string body);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/SendEmailToSupport", ReplyAction="urn:RegistrationService/SendEmailToSupportResponse")]
        System.Threading.Tasks.Task SendEmailToSupportAsync(string userName, string email, string subject, string body);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangeEmail", ReplyAction="urn:RegistrationService/ChangeEmailResponse")]
        void ChangeEmail(string password, string newEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangeEmail", ReplyAction="urn:RegistrationService/ChangeEmailResponse")]
        System.Threading.Tasks.Task ChangeEmailAsync(string password, string newEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangeUserProfile", ReplyAction="urn:RegistrationService/ChangeUserProfileResponse")]
        void ChangeUserProfile(UserProfile userProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangeUserProfile", ReplyAction="urn:RegistrationService/ChangeUserProfileResponse")]
        System.Threading.Tasks.Task ChangeUserProfileAsync(UserProfile userProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/WriteLog", ReplyAction="urn:RegistrationService/WriteLogResponse")]
        void WriteLog(string logName, string info);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/WriteLog", ReplyAction="urn:RegistrationService/WriteLogResponse")]
        System.Threading.Tasks.Task WriteLogAsync(string logName, string info);
    }
}
