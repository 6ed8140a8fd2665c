// Stand-in for Java's java.lang.Throwable, Exception and RuntimeException (Mono.Android's Java.Lang.Throwable, ...):
// as in Xamarin, a Throwable is a managed exception.
using Android.Runtime;

namespace Java.Lang
{
    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public System.IntPtr Handle { get { return System.IntPtr.Zero; } }

        public Class Class { get { return new Class(GetType()); } }

        public void Dispose()
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }
}
