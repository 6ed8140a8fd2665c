// Stand-in for Java's java.lang.Object (Mono.Android's Java.Lang.Object): the base of every Android object.
// There is no Java side here, so the handle that a wrapper is made with is not kept.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable, IJavaObject
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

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
        public static implicit operator Object(int value) { return new JavaValue(value); }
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
    }
}
