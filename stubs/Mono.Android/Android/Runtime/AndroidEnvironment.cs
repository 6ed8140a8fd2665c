// Stand-in for Mono.Android's Android.Runtime.AndroidEnvironment and RaiseThrowableEventArgs: the hook through which
// an exception that escapes main-thread work is reported (Looper raises it, as the runtime would).
using System;

namespace Android.Runtime
{
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>
        /// Hands an exception to the UnhandledExceptionRaiser handlers; true when one of them handled it.
        /// </summary>
        internal static bool Raise(Exception exception)
        {
            var args = new RaiseThrowableEventArgs(exception);
            var handler = UnhandledExceptionRaiser;
            if (handler != null)
                handler(null, args);
            return args.Handled;
        }
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }
}
