// Stand-in for Java's java.lang.Throwable, Exception and RuntimeException (Mono.Android's Java.Lang.Throwable, ...):
// as in Xamarin, a Throwable is a managed exception.
namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message)
        {
        }

        public Class Class { get { return new Class(GetType()); } }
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
