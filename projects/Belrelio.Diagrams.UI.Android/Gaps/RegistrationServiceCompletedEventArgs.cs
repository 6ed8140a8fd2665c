// The completion arguments of RegistrationServiceClient's event-based calls (it builds them from the
// call's results): each carries the operation's return value in Result.
namespace Zenveria.Diagrams.UI.Android.Registration {

    public class GetSubscriptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public GetSubscriptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.Subscription[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.Subscription[])(this.results[0]));
            }
        }
    }

    public class GetSubscriptionUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public GetSubscriptionUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.User[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.User[])(this.results[0]));
            }
        }
    }

    public class IncluleUserToSubscriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public IncluleUserToSubscriptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.User Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.User)(this.results[0]));
            }
        }
    }

    public class GetCurrentSessionWithComputerIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public GetCurrentSessionWithComputerIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.SessionInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.SessionInfo)(this.results[0]));
            }
        }
    }

    public class GetCurrentSessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public GetCurrentSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.SessionInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.SessionInfo)(this.results[0]));
            }
        }
    }

    public class RestoreSessionWithComputerIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public RestoreSessionWithComputerIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.SessionInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.SessionInfo)(this.results[0]));
            }
        }
    }

    public class RestoreSessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public RestoreSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.SessionInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.SessionInfo)(this.results[0]));
            }
        }
    }

    public class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.User Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.User)(this.results[0]));
            }
        }
    }

    public class LoginWithComputerIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public LoginWithComputerIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.User Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.User)(this.results[0]));
            }
        }
    }

    public class RegisterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public RegisterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belrelio.Web.Service.Registration.User Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Belrelio.Web.Service.Registration.User)(this.results[0]));
            }
        }
    }
}
