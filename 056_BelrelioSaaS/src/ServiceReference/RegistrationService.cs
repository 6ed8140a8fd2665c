namespace ServiceReference {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="ServiceReference.RegistrationService")]
    public interface RegistrationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RegisterStoreProduct", ReplyAction="urn:RegistrationService/RegisterStoreProductResponse")]
        System.Threading.Tasks.Task RegisterStoreProductAsync(string productName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RegisterCoupone", ReplyAction="urn:RegistrationService/RegisterCouponeResponse")]
        System.Threading.Tasks.Task RegisterCouponeAsync(string productName, string couponeCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetSubscriptions", ReplyAction="urn:RegistrationService/GetSubscriptionsResponse")]
        System.Threading.Tasks.Task<Subscription[]> GetSubscriptionsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetSubscriptionUsers", ReplyAction="urn:RegistrationService/GetSubscriptionUsersResponse")]
        System.Threading.Tasks.Task<User[]> GetSubscriptionUsersAsync(string productName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/IncluleUserToSubscription", ReplyAction="urn:RegistrationService/IncluleUserToSubscriptionResponse")]
        System.Threading.Tasks.Task<User> IncluleUserToSubscriptionAsync(string productName, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ExcludeUserFromSubscription", ReplyAction="urn:RegistrationService/ExcludeUserFromSubscriptionResponse")]
        System.Threading.Tasks.Task ExcludeUserFromSubscriptionAsync(string productName, int userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetCurrentSessionWithComputerId", ReplyAction="urn:RegistrationService/GetCurrentSessionWithComputerIdResponse")]
        System.Threading.Tasks.Task<SessionInfo> GetCurrentSessionWithComputerIdAsync(string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/GetCurrentSession", ReplyAction="urn:RegistrationService/GetCurrentSessionResponse")]
        System.Threading.Tasks.Task<SessionInfo> GetCurrentSessionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RestoreSessionWithComputerId", ReplyAction="urn:RegistrationService/RestoreSessionWithComputerIdResponse")]
        System.Threading.Tasks.Task<SessionInfo> RestoreSessionWithComputerIdAsync(System.Guid sessionId, int userId, string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RestoreSession", ReplyAction="urn:RegistrationService/RestoreSessionResponse")]
        System.Threading.Tasks.Task<SessionInfo> RestoreSessionAsync(System.Guid sessionId, int userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Login", ReplyAction="urn:RegistrationService/LoginResponse")]
        System.Threading.Tasks.Task<User> LoginAsync(string email, string password, bool rememberMe);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/LoginWithComputerId", ReplyAction="urn:RegistrationService/LoginWithComputerIdResponse")]
        System.Threading.Tasks.Task<User> LoginWithComputerIdAsync(string email, string password, string computerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Logout", ReplyAction="urn:RegistrationService/LogoutResponse")]
        System.Threading.Tasks.Task LogoutAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/Register", ReplyAction="urn:RegistrationService/RegisterResponse")]
        System.Threading.Tasks.Task<User> RegisterAsync(RegistrationInfo info, string applicationName);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangePassword", ReplyAction="urn:RegistrationService/ChangePasswordResponse")]
        System.Threading.Tasks.Task ChangePasswordAsync(string oldPassword, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/RecoverPassword", ReplyAction="urn:RegistrationService/RecoverPasswordResponse")]
        System.Threading.Tasks.Task RecoverPasswordAsync(string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/SendEmailToSupport", ReplyAction="urn:RegistrationService/SendEmailToSupportResponse")]
        System.Threading.Tasks.Task SendEmailToSupportAsync(string userName, string email, string subject, string body);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangeEmail", ReplyAction="urn:RegistrationService/ChangeEmailResponse")]
        System.Threading.Tasks.Task ChangeEmailAsync(string password, string newEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/ChangeUserProfile", ReplyAction="urn:RegistrationService/ChangeUserProfileResponse")]
        System.Threading.Tasks.Task ChangeUserProfileAsync(UserProfile userProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RegistrationService/WriteLog", ReplyAction="urn:RegistrationService/WriteLogResponse")]
        System.Threading.Tasks.Task WriteLogAsync(string logName, string info);
    }
}
