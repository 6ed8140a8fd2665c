// Stand-in for Silverlight's System.Windows.Deployment: Deployment.Current.Dispatcher, the UI thread's
// dispatcher (the application's, in WPF).
using System.Windows.Threading;

namespace System.Windows
{
    public sealed class Deployment
    {
        static readonly Deployment current = new Deployment();

        public static Deployment Current
        {
            get { return current; }
        }

        public Dispatcher Dispatcher
        {
            get { return Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher; }
        }
    }
}
