// Stand-in for Java's java.lang.Thread (Mono.Android's Java.Lang.Thread): one object per managed thread, so that
// CurrentThread() compares equal to Looper.MainLooper.Thread on the main thread; and the default handler of uncaught
// exceptions.
using System.Runtime.CompilerServices;

namespace Java.Lang
{
    public class Thread : Object
    {
        static readonly ConditionalWeakTable<System.Threading.Thread, Thread> threads = new ConditionalWeakTable<System.Threading.Thread, Thread>();

        Thread()
        {
        }

        public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }

        public static Thread CurrentThread()
        {
            return Of(System.Threading.Thread.CurrentThread);
        }

        internal static Thread Of(System.Threading.Thread thread)
        {
            return threads.GetValue(thread, t => new Thread());
        }

        public interface IUncaughtExceptionHandler
        {
            void UncaughtException(Thread thread, Throwable ex);
        }
    }
}
