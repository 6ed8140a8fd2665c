// Stand-in for Java's java.lang.Object (Mono.Android's Java.Lang.Object): the base of every Android object.
// There is no Java side here: the handle is a plain number that the object keeps.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable, IJavaObject
    {
        static long nextHandle;

        public Object()
        {
            Handle = new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle));
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle != IntPtr.Zero ? handle : new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle));
        }

        public IntPtr Handle { get; private set; }

        bool disposed;

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        // Xamarin boxes managed values into Java objects through these conversions (a view's Tag is a Java object).
        public static implicit operator Object(string value) { return value == null ? null : new JavaValue(value); }
        public static implicit operator Object(int value) { return new JavaValue(value); }
        public static explicit operator string(Object value) { return value == null ? null : value.ToString(); }
        public static explicit operator int(Object value) { return Convert.ToInt32(((JavaValue)value).Value); }
    }

    /// <summary>
    /// A managed value boxed as a Java object (what Xamarin's conversions give).
    /// </summary>
    public class JavaValue : Object
    {
        public JavaValue(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }

        public override string ToString()
        {
            return Value == null ? "null" : Value.ToString();
        }

        public override bool Equals(object obj)
        {
            var other = obj as JavaValue;
            return other != null && Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }
    }
}
