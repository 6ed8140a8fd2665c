/*
 * A base Application that reports unhandled exceptions to Google Analytics through EasyTracker.
 * OnCreate hooks three places: the Xamarin Android exception raiser, the managed AppDomain, and
 * the Java default uncaught-exception handler. Each hook builds a text description and passes it
 * to ReportException. Subclasses supply the action bar icon and the main activity type. App casts
 * the global Application.Context, so it only works when the process's application object is a
 * subclass of this class.
 */
using System;
using Android.App;
using Android.Runtime;
using Java.Lang;
using Google.Analytics.Tracking;
using Android.Content;

namespace Belrelio.Core
{

    public abstract class BelrelioApplication : Application
    {
        public BelrelioApplication()
        { }

        public BelrelioApplication(IntPtr javaReference, JniHandleOwnership transfer) :
            base(javaReference, transfer)
        { }

        public static BelrelioApplication App
        {
            // The cast throws InvalidCastException if the running application object is not a
            // BelrelioApplication.
            get { return (BelrelioApplication)Application.Context; }
        }
        public override void OnCreate()
        {
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
           
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // The new handler keeps the handler that was default before it, so the earlier Java
            // crash handling still runs after the report is sent.
            Thread.DefaultUncaughtExceptionHandler = new CrashLogUnhandledHandler(Thread.DefaultUncaughtExceptionHandler,this);

        }
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ReportException(EasyTracker.GetInstance(this),e.ExceptionObject.ToString());
        }

        void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            // The description joins the message, the exception type's full name and the stack
            // trace, one per line.
            ReportException(EasyTracker.GetInstance(this),e.Exception.Message + Environment.NewLine + e.Exception.GetType().FullName + Environment.NewLine + e.Exception.StackTrace);
        }

        private static void ReportException(EasyTracker tracker, string exceptionDescription)
        {
            // The Boolean false goes in as the fatal flag of the analytics exception hit.
            tracker.Send(MapBuilder
                .CreateException(exceptionDescription,
                                 new Java.Lang.Boolean(false)).Build());
        }

        /// <summary>
        /// Raised with the intent as sender when a launch hands an intent on to the application.
        /// </summary>
        public event EventHandler OnExecuteAction;

        public void RaiseExecuteAction(Intent intent)
        {
            // Nothing happens when there are no subscribers.
            if (OnExecuteAction != null)
                OnExecuteAction(intent, EventArgs.Empty);
        }

        public abstract int GetActionBarIconResourceId();
        public abstract Type GetAppActivityType();

        /// <summary>
        /// A Java uncaught-exception handler that first sends the crash description to analytics
        /// and then hands the same thread and throwable to the wrapped handler.
        /// </summary>
        class CrashLogUnhandledHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
        {
            private Context context;

            Java.Lang.Thread.IUncaughtExceptionHandler baseExceptionHandler;
            public CrashLogUnhandledHandler(Java.Lang.Thread.IUncaughtExceptionHandler exceptionHandler,Context context)
            {
                this.baseExceptionHandler = exceptionHandler;
                this.context = context;
            }
            public void UncaughtException(Java.Lang.Thread thread, Throwable ex)
            {
                ReportException(EasyTracker.GetInstance(context), ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + ex.Class.CanonicalName);
                baseExceptionHandler.UncaughtException(thread, ex);
            }
        }
    }
    
}
