#pragma warning disable 1591

namespace Zenveria.Diagrams.UI.Android.Registration {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RegistrationServiceClient : System.ServiceModel.ClientBase<RegistrationService>, RegistrationService {
        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginRegisterStoreProductDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndRegisterStoreProductDelegate;

        private System.Threading.SendOrPostCallback onRegisterStoreProductCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginRegisterCouponeDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndRegisterCouponeDelegate;

        private System.Threading.SendOrPostCallback onRegisterCouponeCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginGetSubscriptionsDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndGetSubscriptionsDelegate;

        private System.Threading.SendOrPostCallback onGetSubscriptionsCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginGetSubscriptionUsersDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndGetSubscriptionUsersDelegate;

        private System.Threading.SendOrPostCallback onGetSubscriptionUsersCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginIncluleUserToSubscriptionDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndIncluleUserToSubscriptionDelegate;

        private System.Threading.SendOrPostCallback onIncluleUserToSubscriptionCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginExcludeUserFromSubscriptionDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndExcludeUserFromSubscriptionDelegate;

        private System.Threading.SendOrPostCallback onExcludeUserFromSubscriptionCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginGetCurrentSessionWithComputerIdDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndGetCurrentSessionWithComputerIdDelegate;

        private System.Threading.SendOrPostCallback onGetCurrentSessionWithComputerIdCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginGetCurrentSessionDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndGetCurrentSessionDelegate;

        private System.Threading.SendOrPostCallback onGetCurrentSessionCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginRestoreSessionWithComputerIdDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndRestoreSessionWithComputerIdDelegate;

        private System.Threading.SendOrPostCallback onRestoreSessionWithComputerIdCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginRestoreSessionDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndRestoreSessionDelegate;

        private System.Threading.SendOrPostCallback onRestoreSessionCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginLoginDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndLoginDelegate;

        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginLoginWithComputerIdDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndLoginWithComputerIdDelegate;

        private System.Threading.SendOrPostCallback onLoginWithComputerIdCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginLogoutDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndLogoutDelegate;

        private System.Threading.SendOrPostCallback onLogoutCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginRegisterDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndRegisterDelegate;

        private System.Threading.SendOrPostCallback onRegisterCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginChangePasswordDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndChangePasswordDelegate;

        private System.Threading.SendOrPostCallback onChangePasswordCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginRecoverPasswordDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndRecoverPasswordDelegate;

        private System.Threading.SendOrPostCallback onRecoverPasswordCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginSendEmailToSupportDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndSendEmailToSupportDelegate;

        private System.Threading.SendOrPostCallback onSendEmailToSupportCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginChangeEmailDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndChangeEmailDelegate;

        private System.Threading.SendOrPostCallback onChangeEmailCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginChangeUserProfileDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndChangeUserProfileDelegate;

        private System.Threading.SendOrPostCallback onChangeUserProfileCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginWriteLogDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndWriteLogDelegate;

        private System.Threading.SendOrPostCallback onWriteLogCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public RegistrationServiceClient() {
        }

        public RegistrationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
                }
            }
        }

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterStoreProductCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterCouponeCompleted;

        public event System.EventHandler<GetSubscriptionsCompletedEventArgs> GetSubscriptionsCompleted;

        public event System.EventHandler<GetSubscriptionUsersCompletedEventArgs> GetSubscriptionUsersCompleted;

        public event System.EventHandler<IncluleUserToSubscriptionCompletedEventArgs> IncluleUserToSubscriptionCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExcludeUserFromSubscriptionCompleted;

        public event System.EventHandler<GetCurrentSessionWithComputerIdCompletedEventArgs> GetCurrentSessionWithComputerIdCompleted;

        public event System.EventHandler<GetCurrentSessionCompletedEventArgs> GetCurrentSessionCompleted;

        public event System.EventHandler<RestoreSessionWithComputerIdCompletedEventArgs> RestoreSessionWithComputerIdCompleted;

        public event System.EventHandler<RestoreSessionCompletedEventArgs> RestoreSessionCompleted;

        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted;

        public event System.EventHandler<LoginWithComputerIdCompletedEventArgs> LoginWithComputerIdCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogoutCompleted;

        public event System.EventHandler<RegisterCompletedEventArgs> RegisterCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ChangePasswordCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RecoverPasswordCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendEmailToSupportCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ChangeEmailCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ChangeUserProfileCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> WriteLogCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginRegisterStoreProduct(string productName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterStoreProduct(productName, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndRegisterStoreProduct(System.IAsyncResult result) {
            base.Channel.EndRegisterStoreProduct(result);
        }

        private System.IAsyncResult OnBeginRegisterStoreProduct(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            return ((RegistrationService)(this)).BeginRegisterStoreProduct(productName, callback, asyncState);
        }

        private object[] OnEndRegisterStoreProduct(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndRegisterStoreProduct(result);
            return null;
        }

        private void OnRegisterStoreProductCompleted(object state) {
            if ((this.RegisterStoreProductCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterStoreProductCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RegisterStoreProductAsync(string productName) {
            this.RegisterStoreProductAsync(productName, null);
        }

        public void RegisterStoreProductAsync(string productName, object userState) {
            if ((this.onBeginRegisterStoreProductDelegate == null)) {
                this.onBeginRegisterStoreProductDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginRegisterStoreProduct);
            }
            if ((this.onEndRegisterStoreProductDelegate == null)) {
                this.onEndRegisterStoreProductDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndRegisterStoreProduct);
            }
            if ((this.onRegisterStoreProductCompletedDelegate == null)) {
                this.onRegisterStoreProductCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterStoreProductCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterStoreProductDelegate, new object[] {
                        productName}, this.onEndRegisterStoreProductDelegate, this.onRegisterStoreProductCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginRegisterCoupone(string productName, string couponeCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterCoupone(productName, couponeCode, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndRegisterCoupone(System.IAsyncResult result) {
            base.Channel.EndRegisterCoupone(result);
        }

        private System.IAsyncResult OnBeginRegisterCoupone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            string couponeCode = ((string)(inValues[1]));
            return ((RegistrationService)(this)).BeginRegisterCoupone(productName, couponeCode, callback, asyncState);
        }

        private object[] OnEndRegisterCoupone(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndRegisterCoupone(result);
            return null;
        }

        private void OnRegisterCouponeCompleted(object state) {
            if ((this.RegisterCouponeCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterCouponeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RegisterCouponeAsync(string productName, string couponeCode) {
            this.RegisterCouponeAsync(productName, couponeCode, null);
        }

        public void RegisterCouponeAsync(string productName, string couponeCode, object userState) {
            if ((this.onBeginRegisterCouponeDelegate == null)) {
                this.onBeginRegisterCouponeDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginRegisterCoupone);
            }
            if ((this.onEndRegisterCouponeDelegate == null)) {
                this.onEndRegisterCouponeDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndRegisterCoupone);
            }
            if ((this.onRegisterCouponeCompletedDelegate == null)) {
                this.onRegisterCouponeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterCouponeCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterCouponeDelegate, new object[] {
                        productName,
                        couponeCode}, this.onEndRegisterCouponeDelegate, this.onRegisterCouponeCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginGetSubscriptions(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubscriptions(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.Subscription[] RegistrationService.EndGetSubscriptions(System.IAsyncResult result) {
            return base.Channel.EndGetSubscriptions(result);
        }

        private System.IAsyncResult OnBeginGetSubscriptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((RegistrationService)(this)).BeginGetSubscriptions(callback, asyncState);
        }

        private object[] OnEndGetSubscriptions(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.Subscription[] retVal = ((RegistrationService)(this)).EndGetSubscriptions(result);
            return new object[] {
                    retVal};
        }

        private void OnGetSubscriptionsCompleted(object state) {
            if ((this.GetSubscriptionsCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSubscriptionsCompleted(this, new GetSubscriptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetSubscriptionsAsync() {
            this.GetSubscriptionsAsync(null);
        }

        public void GetSubscriptionsAsync(object userState) {
            if ((this.onBeginGetSubscriptionsDelegate == null)) {
                this.onBeginGetSubscriptionsDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginGetSubscriptions);
            }
            if ((this.onEndGetSubscriptionsDelegate == null)) {
                this.onEndGetSubscriptionsDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndGetSubscriptions);
            }
            if ((this.onGetSubscriptionsCompletedDelegate == null)) {
                this.onGetSubscriptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSubscriptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSubscriptionsDelegate, null, this.onEndGetSubscriptionsDelegate, this.onGetSubscriptionsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginGetSubscriptionUsers(string productName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubscriptionUsers(productName, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.User[] RegistrationService.EndGetSubscriptionUsers(System.IAsyncResult result) {
            return base.Channel.EndGetSubscriptionUsers(result);
        }

        private System.IAsyncResult OnBeginGetSubscriptionUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            return ((RegistrationService)(this)).BeginGetSubscriptionUsers(productName, callback, asyncState);
        }

        private object[] OnEndGetSubscriptionUsers(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.User[] retVal = ((RegistrationService)(this)).EndGetSubscriptionUsers(result);
            return new object[] {
                    retVal};
        }

        private void OnGetSubscriptionUsersCompleted(object state) {
            if ((this.GetSubscriptionUsersCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSubscriptionUsersCompleted(this, new GetSubscriptionUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetSubscriptionUsersAsync(string productName) {
            this.GetSubscriptionUsersAsync(productName, null);
        }

        public void GetSubscriptionUsersAsync(string productName, object userState) {
            if ((this.onBeginGetSubscriptionUsersDelegate == null)) {
                this.onBeginGetSubscriptionUsersDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginGetSubscriptionUsers);
            }
            if ((this.onEndGetSubscriptionUsersDelegate == null)) {
                this.onEndGetSubscriptionUsersDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndGetSubscriptionUsers);
            }
            if ((this.onGetSubscriptionUsersCompletedDelegate == null)) {
                this.onGetSubscriptionUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSubscriptionUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetSubscriptionUsersDelegate, new object[] {
                        productName}, this.onEndGetSubscriptionUsersDelegate, this.onGetSubscriptionUsersCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginIncluleUserToSubscription(string productName, string userLogin, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIncluleUserToSubscription(productName, userLogin, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.User RegistrationService.EndIncluleUserToSubscription(System.IAsyncResult result) {
            return base.Channel.EndIncluleUserToSubscription(result);
        }

        private System.IAsyncResult OnBeginIncluleUserToSubscription(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            string userLogin = ((string)(inValues[1]));
            return ((RegistrationService)(this)).BeginIncluleUserToSubscription(productName, userLogin, callback, asyncState);
        }

        private object[] OnEndIncluleUserToSubscription(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.User retVal = ((RegistrationService)(this)).EndIncluleUserToSubscription(result);
            return new object[] {
                    retVal};
        }

        private void OnIncluleUserToSubscriptionCompleted(object state) {
            if ((this.IncluleUserToSubscriptionCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.IncluleUserToSubscriptionCompleted(this, new IncluleUserToSubscriptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void IncluleUserToSubscriptionAsync(string productName, string userLogin) {
            this.IncluleUserToSubscriptionAsync(productName, userLogin, null);
        }

        public void IncluleUserToSubscriptionAsync(string productName, string userLogin, object userState) {
            if ((this.onBeginIncluleUserToSubscriptionDelegate == null)) {
                this.onBeginIncluleUserToSubscriptionDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginIncluleUserToSubscription);
            }
            if ((this.onEndIncluleUserToSubscriptionDelegate == null)) {
                this.onEndIncluleUserToSubscriptionDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndIncluleUserToSubscription);
            }
            if ((this.onIncluleUserToSubscriptionCompletedDelegate == null)) {
                this.onIncluleUserToSubscriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncluleUserToSubscriptionCompleted);
            }
            base.InvokeAsync(this.onBeginIncluleUserToSubscriptionDelegate, new object[] {
                        productName,
                        userLogin}, this.onEndIncluleUserToSubscriptionDelegate, this.onIncluleUserToSubscriptionCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginExcludeUserFromSubscription(string productName, int userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExcludeUserFromSubscription(productName, userId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndExcludeUserFromSubscription(System.IAsyncResult result) {
            base.Channel.EndExcludeUserFromSubscription(result);
        }

        private System.IAsyncResult OnBeginExcludeUserFromSubscription(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            int userId = ((int)(inValues[1]));
            return ((RegistrationService)(this)).BeginExcludeUserFromSubscription(productName, userId, callback, asyncState);
        }

        private object[] OnEndExcludeUserFromSubscription(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndExcludeUserFromSubscription(result);
            return null;
        }

        private void OnExcludeUserFromSubscriptionCompleted(object state) {
            if ((this.ExcludeUserFromSubscriptionCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExcludeUserFromSubscriptionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExcludeUserFromSubscriptionAsync(string productName, int userId) {
            this.ExcludeUserFromSubscriptionAsync(productName, userId, null);
        }

        public void ExcludeUserFromSubscriptionAsync(string productName, int userId, object userState) {
            if ((this.onBeginExcludeUserFromSubscriptionDelegate == null)) {
                this.onBeginExcludeUserFromSubscriptionDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginExcludeUserFromSubscription);
            }
            if ((this.onEndExcludeUserFromSubscriptionDelegate == null)) {
                this.onEndExcludeUserFromSubscriptionDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndExcludeUserFromSubscription);
            }
            if ((this.onExcludeUserFromSubscriptionCompletedDelegate == null)) {
                this.onExcludeUserFromSubscriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExcludeUserFromSubscriptionCompleted);
            }
            base.InvokeAsync(this.onBeginExcludeUserFromSubscriptionDelegate, new object[] {
                        productName,
                        userId}, this.onEndExcludeUserFromSubscriptionDelegate, this.onExcludeUserFromSubscriptionCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginGetCurrentSessionWithComputerId(string computerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentSessionWithComputerId(computerId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.SessionInfo RegistrationService.EndGetCurrentSessionWithComputerId(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentSessionWithComputerId(result);
        }

        private System.IAsyncResult OnBeginGetCurrentSessionWithComputerId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string computerId = ((string)(inValues[0]));
            return ((RegistrationService)(this)).BeginGetCurrentSessionWithComputerId(computerId, callback, asyncState);
        }

        private object[] OnEndGetCurrentSessionWithComputerId(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.SessionInfo retVal = ((RegistrationService)(this)).EndGetCurrentSessionWithComputerId(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCurrentSessionWithComputerIdCompleted(object state) {
            if ((this.GetCurrentSessionWithComputerIdCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentSessionWithComputerIdCompleted(this, new GetCurrentSessionWithComputerIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCurrentSessionWithComputerIdAsync(string computerId) {
            this.GetCurrentSessionWithComputerIdAsync(computerId, null);
        }

        public void GetCurrentSessionWithComputerIdAsync(string computerId, object userState) {
            if ((this.onBeginGetCurrentSessionWithComputerIdDelegate == null)) {
                this.onBeginGetCurrentSessionWithComputerIdDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginGetCurrentSessionWithComputerId);
            }
            if ((this.onEndGetCurrentSessionWithComputerIdDelegate == null)) {
                this.onEndGetCurrentSessionWithComputerIdDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndGetCurrentSessionWithComputerId);
            }
            if ((this.onGetCurrentSessionWithComputerIdCompletedDelegate == null)) {
                this.onGetCurrentSessionWithComputerIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentSessionWithComputerIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentSessionWithComputerIdDelegate, new object[] {
                        computerId}, this.onEndGetCurrentSessionWithComputerIdDelegate, this.onGetCurrentSessionWithComputerIdCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginGetCurrentSession(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentSession(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.SessionInfo RegistrationService.EndGetCurrentSession(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentSession(result);
        }

        private System.IAsyncResult OnBeginGetCurrentSession(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((RegistrationService)(this)).BeginGetCurrentSession(callback, asyncState);
        }

        private object[] OnEndGetCurrentSession(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.SessionInfo retVal = ((RegistrationService)(this)).EndGetCurrentSession(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCurrentSessionCompleted(object state) {
            if ((this.GetCurrentSessionCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentSessionCompleted(this, new GetCurrentSessionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCurrentSessionAsync() {
            this.GetCurrentSessionAsync(null);
        }

        public void GetCurrentSessionAsync(object userState) {
            if ((this.onBeginGetCurrentSessionDelegate == null)) {
                this.onBeginGetCurrentSessionDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginGetCurrentSession);
            }
            if ((this.onEndGetCurrentSessionDelegate == null)) {
                this.onEndGetCurrentSessionDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndGetCurrentSession);
            }
            if ((this.onGetCurrentSessionCompletedDelegate == null)) {
                this.onGetCurrentSessionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentSessionCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentSessionDelegate, null, this.onEndGetCurrentSessionDelegate, this.onGetCurrentSessionCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginRestoreSessionWithComputerId(System.Guid sessionId, int userId, string computerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreSessionWithComputerId(sessionId, userId, computerId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.SessionInfo RegistrationService.EndRestoreSessionWithComputerId(System.IAsyncResult result) {
            return base.Channel.EndRestoreSessionWithComputerId(result);
        }

        private System.IAsyncResult OnBeginRestoreSessionWithComputerId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid sessionId = ((System.Guid)(inValues[0]));
            int userId = ((int)(inValues[1]));
            string computerId = ((string)(inValues[2]));
            return ((RegistrationService)(this)).BeginRestoreSessionWithComputerId(sessionId, userId, computerId, callback, asyncState);
        }

        private object[] OnEndRestoreSessionWithComputerId(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.SessionInfo retVal = ((RegistrationService)(this)).EndRestoreSessionWithComputerId(result);
            return new object[] {
                    retVal};
        }

        private void OnRestoreSessionWithComputerIdCompleted(object state) {
            if ((this.RestoreSessionWithComputerIdCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreSessionWithComputerIdCompleted(this, new RestoreSessionWithComputerIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestoreSessionWithComputerIdAsync(System.Guid sessionId, int userId, string computerId) {
            this.RestoreSessionWithComputerIdAsync(sessionId, userId, computerId, null);
        }

        public void RestoreSessionWithComputerIdAsync(System.Guid sessionId, int userId, string computerId, object userState) {
            if ((this.onBeginRestoreSessionWithComputerIdDelegate == null)) {
                this.onBeginRestoreSessionWithComputerIdDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginRestoreSessionWithComputerId);
            }
            if ((this.onEndRestoreSessionWithComputerIdDelegate == null)) {
                this.onEndRestoreSessionWithComputerIdDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndRestoreSessionWithComputerId);
            }
            if ((this.onRestoreSessionWithComputerIdCompletedDelegate == null)) {
                this.onRestoreSessionWithComputerIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreSessionWithComputerIdCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreSessionWithComputerIdDelegate, new object[] {
                        sessionId,
                        userId,
                        computerId}, this.onEndRestoreSessionWithComputerIdDelegate, this.onRestoreSessionWithComputerIdCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginRestoreSession(System.Guid sessionId, int userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreSession(sessionId, userId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.SessionInfo RegistrationService.EndRestoreSession(System.IAsyncResult result) {
            return base.Channel.EndRestoreSession(result);
        }

        private System.IAsyncResult OnBeginRestoreSession(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid sessionId = ((System.Guid)(inValues[0]));
            int userId = ((int)(inValues[1]));
            return ((RegistrationService)(this)).BeginRestoreSession(sessionId, userId, callback, asyncState);
        }

        private object[] OnEndRestoreSession(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.SessionInfo retVal = ((RegistrationService)(this)).EndRestoreSession(result);
            return new object[] {
                    retVal};
        }

        private void OnRestoreSessionCompleted(object state) {
            if ((this.RestoreSessionCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreSessionCompleted(this, new RestoreSessionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestoreSessionAsync(System.Guid sessionId, int userId) {
            this.RestoreSessionAsync(sessionId, userId, null);
        }

        public void RestoreSessionAsync(System.Guid sessionId, int userId, object userState) {
            if ((this.onBeginRestoreSessionDelegate == null)) {
                this.onBeginRestoreSessionDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginRestoreSession);
            }
            if ((this.onEndRestoreSessionDelegate == null)) {
                this.onEndRestoreSessionDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndRestoreSession);
            }
            if ((this.onRestoreSessionCompletedDelegate == null)) {
                this.onRestoreSessionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreSessionCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreSessionDelegate, new object[] {
                        sessionId,
                        userId}, this.onEndRestoreSessionDelegate, this.onRestoreSessionCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginLogin(string email, string password, bool rememberMe, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(email, password, rememberMe, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.User RegistrationService.EndLogin(System.IAsyncResult result) {
            return base.Channel.EndLogin(result);
        }

        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            bool rememberMe = ((bool)(inValues[2]));
            return ((RegistrationService)(this)).BeginLogin(email, password, rememberMe, callback, asyncState);
        }

        private object[] OnEndLogin(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.User retVal = ((RegistrationService)(this)).EndLogin(result);
            return new object[] {
                    retVal};
        }

        private void OnLoginCompleted(object state) {
            if ((this.LoginCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void LoginAsync(string email, string password, bool rememberMe) {
            this.LoginAsync(email, password, rememberMe, null);
        }

        public void LoginAsync(string email, string password, bool rememberMe, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            base.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        email,
                        password,
                        rememberMe}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginLoginWithComputerId(string email, string password, string computerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginWithComputerId(email, password, computerId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.User RegistrationService.EndLoginWithComputerId(System.IAsyncResult result) {
            return base.Channel.EndLoginWithComputerId(result);
        }

        private System.IAsyncResult OnBeginLoginWithComputerId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerId = ((string)(inValues[2]));
            return ((RegistrationService)(this)).BeginLoginWithComputerId(email, password, computerId, callback, asyncState);
        }

        private object[] OnEndLoginWithComputerId(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.User retVal = ((RegistrationService)(this)).EndLoginWithComputerId(result);
            return new object[] {
                    retVal};
        }

        private void OnLoginWithComputerIdCompleted(object state) {
            if ((this.LoginWithComputerIdCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginWithComputerIdCompleted(this, new LoginWithComputerIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void LoginWithComputerIdAsync(string email, string password, string computerId) {
            this.LoginWithComputerIdAsync(email, password, computerId, null);
        }

        public void LoginWithComputerIdAsync(string email, string password, string computerId, object userState) {
            if ((this.onBeginLoginWithComputerIdDelegate == null)) {
                this.onBeginLoginWithComputerIdDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginLoginWithComputerId);
            }
            if ((this.onEndLoginWithComputerIdDelegate == null)) {
                this.onEndLoginWithComputerIdDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndLoginWithComputerId);
            }
            if ((this.onLoginWithComputerIdCompletedDelegate == null)) {
                this.onLoginWithComputerIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginWithComputerIdCompleted);
            }
            base.InvokeAsync(this.onBeginLoginWithComputerIdDelegate, new object[] {
                        email,
                        password,
                        computerId}, this.onEndLoginWithComputerIdDelegate, this.onLoginWithComputerIdCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginLogout(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogout(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndLogout(System.IAsyncResult result) {
            base.Channel.EndLogout(result);
        }

        private System.IAsyncResult OnBeginLogout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((RegistrationService)(this)).BeginLogout(callback, asyncState);
        }

        private object[] OnEndLogout(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndLogout(result);
            return null;
        }

        private void OnLogoutCompleted(object state) {
            if ((this.LogoutCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.LogoutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void LogoutAsync() {
            this.LogoutAsync(null);
        }

        public void LogoutAsync(object userState) {
            if ((this.onBeginLogoutDelegate == null)) {
                this.onBeginLogoutDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginLogout);
            }
            if ((this.onEndLogoutDelegate == null)) {
                this.onEndLogoutDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndLogout);
            }
            if ((this.onLogoutCompletedDelegate == null)) {
                this.onLogoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogoutCompleted);
            }
            base.InvokeAsync(this.onBeginLogoutDelegate, null, this.onEndLogoutDelegate, this.onLogoutCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginRegister(Belrelio.Web.Service.Registration.RegistrationInfo info, string applicationName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegister(info, applicationName, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belrelio.Web.Service.Registration.User RegistrationService.EndRegister(System.IAsyncResult result) {
            return base.Channel.EndRegister(result);
        }

        private System.IAsyncResult OnBeginRegister(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belrelio.Web.Service.Registration.RegistrationInfo info = ((Belrelio.Web.Service.Registration.RegistrationInfo)(inValues[0]));
            string applicationName = ((string)(inValues[1]));
            return ((RegistrationService)(this)).BeginRegister(info, applicationName, callback, asyncState);
        }

        private object[] OnEndRegister(System.IAsyncResult result) {
            Belrelio.Web.Service.Registration.User retVal = ((RegistrationService)(this)).EndRegister(result);
            return new object[] {
                    retVal};
        }

        private void OnRegisterCompleted(object state) {
            if ((this.RegisterCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterCompleted(this, new RegisterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RegisterAsync(Belrelio.Web.Service.Registration.RegistrationInfo info, string applicationName) {
            this.RegisterAsync(info, applicationName, null);
        }

        public void RegisterAsync(Belrelio.Web.Service.Registration.RegistrationInfo info, string applicationName, object userState) {
            if ((this.onBeginRegisterDelegate == null)) {
                this.onBeginRegisterDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginRegister);
            }
            if ((this.onEndRegisterDelegate == null)) {
                this.onEndRegisterDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndRegister);
            }
            if ((this.onRegisterCompletedDelegate == null)) {
                this.onRegisterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterDelegate, new object[] {
                        info,
                        applicationName}, this.onEndRegisterDelegate, this.onRegisterCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginChangePassword(string oldPassword, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangePassword(oldPassword, newPassword, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndChangePassword(System.IAsyncResult result) {
            base.Channel.EndChangePassword(result);
        }

        private System.IAsyncResult OnBeginChangePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string oldPassword = ((string)(inValues[0]));
            string newPassword = ((string)(inValues[1]));
            return ((RegistrationService)(this)).BeginChangePassword(oldPassword, newPassword, callback, asyncState);
        }

        private object[] OnEndChangePassword(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndChangePassword(result);
            return null;
        }

        private void OnChangePasswordCompleted(object state) {
            if ((this.ChangePasswordCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangePasswordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ChangePasswordAsync(string oldPassword, string newPassword) {
            this.ChangePasswordAsync(oldPassword, newPassword, null);
        }

        public void ChangePasswordAsync(string oldPassword, string newPassword, object userState) {
            if ((this.onBeginChangePasswordDelegate == null)) {
                this.onBeginChangePasswordDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginChangePassword);
            }
            if ((this.onEndChangePasswordDelegate == null)) {
                this.onEndChangePasswordDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndChangePassword);
            }
            if ((this.onChangePasswordCompletedDelegate == null)) {
                this.onChangePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangePasswordCompleted);
            }
            base.InvokeAsync(this.onBeginChangePasswordDelegate, new object[] {
                        oldPassword,
                        newPassword}, this.onEndChangePasswordDelegate, this.onChangePasswordCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginRecoverPassword(string email, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRecoverPassword(email, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndRecoverPassword(System.IAsyncResult result) {
            base.Channel.EndRecoverPassword(result);
        }

        private System.IAsyncResult OnBeginRecoverPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            return ((RegistrationService)(this)).BeginRecoverPassword(email, callback, asyncState);
        }

        private object[] OnEndRecoverPassword(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndRecoverPassword(result);
            return null;
        }

        private void OnRecoverPasswordCompleted(object state) {
            if ((this.RecoverPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RecoverPasswordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RecoverPasswordAsync(string email) {
            this.RecoverPasswordAsync(email, null);
        }

        public void RecoverPasswordAsync(string email, object userState) {
            if ((this.onBeginRecoverPasswordDelegate == null)) {
                this.onBeginRecoverPasswordDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginRecoverPassword);
            }
            if ((this.onEndRecoverPasswordDelegate == null)) {
                this.onEndRecoverPasswordDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndRecoverPassword);
            }
            if ((this.onRecoverPasswordCompletedDelegate == null)) {
                this.onRecoverPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRecoverPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginRecoverPasswordDelegate, new object[] {
                        email}, this.onEndRecoverPasswordDelegate, this.onRecoverPasswordCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginSendEmailToSupport(string userName, string email, string subject, string body, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendEmailToSupport(userName, email, subject, body, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndSendEmailToSupport(System.IAsyncResult result) {
            base.Channel.EndSendEmailToSupport(result);
        }

        private System.IAsyncResult OnBeginSendEmailToSupport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            string subject = ((string)(inValues[2]));
            string body = ((string)(inValues[3]));
            return ((RegistrationService)(this)).BeginSendEmailToSupport(userName, email, subject, body, callback, asyncState);
        }

        private object[] OnEndSendEmailToSupport(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndSendEmailToSupport(result);
            return null;
        }

        private void OnSendEmailToSupportCompleted(object state) {
            if ((this.SendEmailToSupportCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.SendEmailToSupportCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SendEmailToSupportAsync(string userName, string email, string subject, string body) {
            this.SendEmailToSupportAsync(userName, email, subject, body, null);
        }

        public void SendEmailToSupportAsync(string userName, string email, string subject, string body, object userState) {
            if ((this.onBeginSendEmailToSupportDelegate == null)) {
                this.onBeginSendEmailToSupportDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginSendEmailToSupport);
            }
            if ((this.onEndSendEmailToSupportDelegate == null)) {
                this.onEndSendEmailToSupportDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndSendEmailToSupport);
            }
            if ((this.onSendEmailToSupportCompletedDelegate == null)) {
                this.onSendEmailToSupportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendEmailToSupportCompleted);
            }
            base.InvokeAsync(this.onBeginSendEmailToSupportDelegate, new object[] {
                        userName,
                        email,
                        subject,
                        body}, this.onEndSendEmailToSupportDelegate, this.onSendEmailToSupportCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginChangeEmail(string password, string newEmail, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeEmail(password, newEmail, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndChangeEmail(System.IAsyncResult result) {
            base.Channel.EndChangeEmail(result);
        }

        private System.IAsyncResult OnBeginChangeEmail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string password = ((string)(inValues[0]));
            string newEmail = ((string)(inValues[1]));
            return ((RegistrationService)(this)).BeginChangeEmail(password, newEmail, callback, asyncState);
        }

        private object[] OnEndChangeEmail(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndChangeEmail(result);
            return null;
        }

        private void OnChangeEmailCompleted(object state) {
            if ((this.ChangeEmailCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangeEmailCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ChangeEmailAsync(string password, string newEmail) {
            this.ChangeEmailAsync(password, newEmail, null);
        }

        public void ChangeEmailAsync(string password, string newEmail, object userState) {
            if ((this.onBeginChangeEmailDelegate == null)) {
                this.onBeginChangeEmailDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginChangeEmail);
            }
            if ((this.onEndChangeEmailDelegate == null)) {
                this.onEndChangeEmailDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndChangeEmail);
            }
            if ((this.onChangeEmailCompletedDelegate == null)) {
                this.onChangeEmailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeEmailCompleted);
            }
            base.InvokeAsync(this.onBeginChangeEmailDelegate, new object[] {
                        password,
                        newEmail}, this.onEndChangeEmailDelegate, this.onChangeEmailCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginChangeUserProfile(Belrelio.Web.Service.Registration.UserProfile userProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeUserProfile(userProfile, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndChangeUserProfile(System.IAsyncResult result) {
            base.Channel.EndChangeUserProfile(result);
        }

        private System.IAsyncResult OnBeginChangeUserProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belrelio.Web.Service.Registration.UserProfile userProfile = ((Belrelio.Web.Service.Registration.UserProfile)(inValues[0]));
            return ((RegistrationService)(this)).BeginChangeUserProfile(userProfile, callback, asyncState);
        }

        private object[] OnEndChangeUserProfile(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndChangeUserProfile(result);
            return null;
        }

        private void OnChangeUserProfileCompleted(object state) {
            if ((this.ChangeUserProfileCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangeUserProfileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ChangeUserProfileAsync(Belrelio.Web.Service.Registration.UserProfile userProfile) {
            this.ChangeUserProfileAsync(userProfile, null);
        }

        public void ChangeUserProfileAsync(Belrelio.Web.Service.Registration.UserProfile userProfile, object userState) {
            if ((this.onBeginChangeUserProfileDelegate == null)) {
                this.onBeginChangeUserProfileDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginChangeUserProfile);
            }
            if ((this.onEndChangeUserProfileDelegate == null)) {
                this.onEndChangeUserProfileDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndChangeUserProfile);
            }
            if ((this.onChangeUserProfileCompletedDelegate == null)) {
                this.onChangeUserProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeUserProfileCompleted);
            }
            base.InvokeAsync(this.onBeginChangeUserProfileDelegate, new object[] {
                        userProfile}, this.onEndChangeUserProfileDelegate, this.onChangeUserProfileCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RegistrationService.BeginWriteLog(string logName, string info, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginWriteLog(logName, info, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void RegistrationService.EndWriteLog(System.IAsyncResult result) {
            base.Channel.EndWriteLog(result);
        }

        private System.IAsyncResult OnBeginWriteLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string logName = ((string)(inValues[0]));
            string info = ((string)(inValues[1]));
            return ((RegistrationService)(this)).BeginWriteLog(logName, info, callback, asyncState);
        }

        private object[] OnEndWriteLog(System.IAsyncResult result) {
            ((RegistrationService)(this)).EndWriteLog(result);
            return null;
        }

        private void OnWriteLogCompleted(object state) {
            if ((this.WriteLogCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.WriteLogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void WriteLogAsync(string logName, string info) {
            this.WriteLogAsync(logName, info, null);
        }

        public void WriteLogAsync(string logName, string info, object userState) {
            if ((this.onBeginWriteLogDelegate == null)) {
                this.onBeginWriteLogDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginWriteLog);
            }
            if ((this.onEndWriteLogDelegate == null)) {
                this.onEndWriteLogDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndWriteLog);
            }
            if ((this.onWriteLogCompletedDelegate == null)) {
                this.onWriteLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnWriteLogCompleted);
            }
            base.InvokeAsync(this.onBeginWriteLogDelegate, new object[] {
                        logName,
                        info}, this.onEndWriteLogDelegate, this.onWriteLogCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }

        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }

        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void OpenAsync() {
            this.OpenAsync(null);
        }

        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }

        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }

        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CloseAsync() {
            this.CloseAsync(null);
        }

        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<RegistrationService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<RegistrationService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }

        protected override RegistrationService CreateChannel() {
            return new RegistrationServiceClientChannel(this);
        }

        private class RegistrationServiceClientChannel : System.ServiceModel.ClientBase<RegistrationService>.ChannelBase<RegistrationService>, RegistrationService {

            public RegistrationServiceClientChannel(System.ServiceModel.ClientBase<RegistrationService> client) : 
                    base(client) {
            }

            public System.IAsyncResult BeginRegisterStoreProduct(string productName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = productName;
                System.IAsyncResult _result = base.BeginInvoke("RegisterStoreProduct", _args, callback, asyncState);
                return _result;
            }

            public void EndRegisterStoreProduct(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RegisterStoreProduct", _args, result);
            }

            public System.IAsyncResult BeginRegisterCoupone(string productName, string couponeCode, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = productName;
                _args[1] = couponeCode;
                System.IAsyncResult _result = base.BeginInvoke("RegisterCoupone", _args, callback, asyncState);
                return _result;
            }

            public void EndRegisterCoupone(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RegisterCoupone", _args, result);
            }

            public System.IAsyncResult BeginGetSubscriptions(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetSubscriptions", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.Subscription[] EndGetSubscriptions(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.Subscription[] _result = ((Belrelio.Web.Service.Registration.Subscription[])(base.EndInvoke("GetSubscriptions", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetSubscriptionUsers(string productName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = productName;
                System.IAsyncResult _result = base.BeginInvoke("GetSubscriptionUsers", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.User[] EndGetSubscriptionUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.User[] _result = ((Belrelio.Web.Service.Registration.User[])(base.EndInvoke("GetSubscriptionUsers", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginIncluleUserToSubscription(string productName, string userLogin, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = productName;
                _args[1] = userLogin;
                System.IAsyncResult _result = base.BeginInvoke("IncluleUserToSubscription", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.User EndIncluleUserToSubscription(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.User _result = ((Belrelio.Web.Service.Registration.User)(base.EndInvoke("IncluleUserToSubscription", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginExcludeUserFromSubscription(string productName, int userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = productName;
                _args[1] = userId;
                System.IAsyncResult _result = base.BeginInvoke("ExcludeUserFromSubscription", _args, callback, asyncState);
                return _result;
            }

            public void EndExcludeUserFromSubscription(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExcludeUserFromSubscription", _args, result);
            }

            public System.IAsyncResult BeginGetCurrentSessionWithComputerId(string computerId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = computerId;
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentSessionWithComputerId", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.SessionInfo EndGetCurrentSessionWithComputerId(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.SessionInfo _result = ((Belrelio.Web.Service.Registration.SessionInfo)(base.EndInvoke("GetCurrentSessionWithComputerId", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetCurrentSession(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentSession", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.SessionInfo EndGetCurrentSession(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.SessionInfo _result = ((Belrelio.Web.Service.Registration.SessionInfo)(base.EndInvoke("GetCurrentSession", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginRestoreSessionWithComputerId(System.Guid sessionId, int userId, string computerId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = sessionId;
                _args[1] = userId;
                _args[2] = computerId;
                System.IAsyncResult _result = base.BeginInvoke("RestoreSessionWithComputerId", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.SessionInfo EndRestoreSessionWithComputerId(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.SessionInfo _result = ((Belrelio.Web.Service.Registration.SessionInfo)(base.EndInvoke("RestoreSessionWithComputerId", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginRestoreSession(System.Guid sessionId, int userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = sessionId;
                _args[1] = userId;
                System.IAsyncResult _result = base.BeginInvoke("RestoreSession", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.SessionInfo EndRestoreSession(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.SessionInfo _result = ((Belrelio.Web.Service.Registration.SessionInfo)(base.EndInvoke("RestoreSession", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginLogin(string email, string password, bool rememberMe, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = email;
                _args[1] = password;
                _args[2] = rememberMe;
                System.IAsyncResult _result = base.BeginInvoke("Login", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.User EndLogin(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.User _result = ((Belrelio.Web.Service.Registration.User)(base.EndInvoke("Login", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginLoginWithComputerId(string email, string password, string computerId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = email;
                _args[1] = password;
                _args[2] = computerId;
                System.IAsyncResult _result = base.BeginInvoke("LoginWithComputerId", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.User EndLoginWithComputerId(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.User _result = ((Belrelio.Web.Service.Registration.User)(base.EndInvoke("LoginWithComputerId", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginLogout(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("Logout", _args, callback, asyncState);
                return _result;
            }

            public void EndLogout(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("Logout", _args, result);
            }

            public System.IAsyncResult BeginRegister(Belrelio.Web.Service.Registration.RegistrationInfo info, string applicationName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = info;
                _args[1] = applicationName;
                System.IAsyncResult _result = base.BeginInvoke("Register", _args, callback, asyncState);
                return _result;
            }

            public Belrelio.Web.Service.Registration.User EndRegister(System.IAsyncResult result) {
                object[] _args = new object[0];
                Belrelio.Web.Service.Registration.User _result = ((Belrelio.Web.Service.Registration.User)(base.EndInvoke("Register", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginChangePassword(string oldPassword, string newPassword, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = oldPassword;
                _args[1] = newPassword;
                System.IAsyncResult _result = base.BeginInvoke("ChangePassword", _args, callback, asyncState);
                return _result;
            }

            public void EndChangePassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ChangePassword", _args, result);
            }

            public System.IAsyncResult BeginRecoverPassword(string email, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = email;
                System.IAsyncResult _result = base.BeginInvoke("RecoverPassword", _args, callback, asyncState);
                return _result;
            }

            public void EndRecoverPassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RecoverPassword", _args, result);
            }

            public System.IAsyncResult BeginSendEmailToSupport(string userName, string email, string subject, string body, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = email;
                _args[2] = subject;
                _args[3] = body;
                System.IAsyncResult _result = base.BeginInvoke("SendEmailToSupport", _args, callback, asyncState);
                return _result;
            }

            public void EndSendEmailToSupport(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SendEmailToSupport", _args, result);
            }

            public System.IAsyncResult BeginChangeEmail(string password, string newEmail, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = password;
                _args[1] = newEmail;
                System.IAsyncResult _result = base.BeginInvoke("ChangeEmail", _args, callback, asyncState);
                return _result;
            }

            public void EndChangeEmail(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ChangeEmail", _args, result);
            }

            public System.IAsyncResult BeginChangeUserProfile(Belrelio.Web.Service.Registration.UserProfile userProfile, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userProfile;
                System.IAsyncResult _result = base.BeginInvoke("ChangeUserProfile", _args, callback, asyncState);
                return _result;
            }

            public void EndChangeUserProfile(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ChangeUserProfile", _args, result);
            }

            public System.IAsyncResult BeginWriteLog(string logName, string info, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = logName;
                _args[1] = info;
                System.IAsyncResult _result = base.BeginInvoke("WriteLog", _args, callback, asyncState);
                return _result;
            }

            public void EndWriteLog(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("WriteLog", _args, result);
            }
        }
    }
}
#pragma warning restore 1591
