// Stand-in for Android's android.app.Application (Mono.Android's Android.App.Application): the process-wide context.
// Device.CreateApplication makes the app's own subclass and runs its OnCreate, as Android does at start.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        static Application context;

        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The running application; a plain Application when the host made none.
        /// </summary>
        public static Context Context
        {
            get { return context ?? (context = new Application()); }
        }

        internal static void SetContext(Application application)
        {
            context = application;
        }

        public override Context ApplicationContext
        {
            get { return this; }
        }

        public virtual void OnCreate()
        {
        }
    }
}
