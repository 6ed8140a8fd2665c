// The completion arguments of RegistrationServiceClient's event-based calls (it builds them from the
// call's results): each carries the operation's return value in Result.
using System;
using System.ComponentModel;
using Belrelio.Web.Service.Registration;

namespace Zenveria.Diagrams.UI.Android.Registration {

    /// <summary>
    /// Each operation's subclass only fixes T; all parsing of the result happens in Result.
    /// </summary>
    public class RegistrationServiceCompletedEventArgs<T> : AsyncCompletedEventArgs {

        /// <summary>
        /// Only the first element is ever read.
        /// </summary>
        private object[] results;

        public RegistrationServiceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public T Result {
            get {
                // A cancelled call throws InvalidOperationException. A failed one throws
                // TargetInvocationException wrapping Error, so Result is never read then.
                base.RaiseExceptionIfNecessary();
                // A null or empty array throws here. A value of another type throws
                // InvalidCastException.
                return ((T)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Several operations share a result type (User, SessionInfo) but keep separate classes, one
    /// per completed event.
    /// </summary>
    public class GetSubscriptionsCompletedEventArgs : RegistrationServiceCompletedEventArgs<Subscription[]> {
        public GetSubscriptionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetSubscriptionUsersCompletedEventArgs : RegistrationServiceCompletedEventArgs<User[]> {
        public GetSubscriptionUsersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class IncluleUserToSubscriptionCompletedEventArgs : RegistrationServiceCompletedEventArgs<User> {
        public IncluleUserToSubscriptionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetCurrentSessionWithComputerIdCompletedEventArgs : RegistrationServiceCompletedEventArgs<SessionInfo> {
        public GetCurrentSessionWithComputerIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetCurrentSessionCompletedEventArgs : RegistrationServiceCompletedEventArgs<SessionInfo> {
        public GetCurrentSessionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class RestoreSessionWithComputerIdCompletedEventArgs : RegistrationServiceCompletedEventArgs<SessionInfo> {
        public RestoreSessionWithComputerIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class RestoreSessionCompletedEventArgs : RegistrationServiceCompletedEventArgs<SessionInfo> {
        public RestoreSessionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class LoginCompletedEventArgs : RegistrationServiceCompletedEventArgs<User> {
        public LoginCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class LoginWithComputerIdCompletedEventArgs : RegistrationServiceCompletedEventArgs<User> {
        public LoginWithComputerIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class RegisterCompletedEventArgs : RegistrationServiceCompletedEventArgs<User> {
        public RegisterCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
