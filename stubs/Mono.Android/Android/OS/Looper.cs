// Stand-in for Android's android.os.Looper (Mono.Android's Android.OS.Looper): the main thread's message queue.
// Posted work waits in the queue until the host or a test drains it (Device.RunUiQueue) on the main thread;
// awaits that start on the main thread come back through the same queue, as Android's UI context does.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();

        class Message
        {
            public long Due;
            public long Order;
            public Action Action;
        }

        readonly object sync = new object();
        readonly List<Message> queue = new List<Message>();
        long order;
        System.Threading.Thread thread = System.Threading.Thread.CurrentThread;

        Looper()
        {
            Context = new LooperSynchronizationContext(this);
        }

        public static Looper MainLooper { get { return main; } }

        public Java.Lang.Thread Thread { get { return Java.Lang.Thread.Of(thread); } }

        internal bool IsCurrentThread { get { return thread == System.Threading.Thread.CurrentThread; } }

        internal SynchronizationContext Context { get; private set; }

        /// <summary>
        /// Makes the calling thread the main thread, drops what is queued, and lets its awaits come back
        /// through this queue.
        /// </summary>
        internal void Prepare()
        {
            lock (sync)
            {
                queue.Clear();
                thread = System.Threading.Thread.CurrentThread;
            }
            SynchronizationContext.SetSynchronizationContext(Context);
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (sync)
            {
                queue.Add(new Message { Due = System.Environment.TickCount64 + Math.Max(0, delayMillis), Order = order++, Action = action });
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>
        /// Runs queued work in order as it falls due, until nothing has been ready for quietMillis.
        /// Work posted with a delay longer than that stays queued for a later call.
        /// </summary>
        internal void RunUntilIdle(int quietMillis)
        {
            var saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Context);
            try
            {
                long quietEnd = System.Environment.TickCount64 + quietMillis;
                while (true)
                {
                    Message next = null;
                    lock (sync)
                    {
                        long now = System.Environment.TickCount64;
                        foreach (var m in queue)
                            if (m.Due <= now && (next == null || m.Due < next.Due || (m.Due == next.Due && m.Order < next.Order)))
                                next = m;
                        if (next != null)
                            queue.Remove(next);
                        else
                        {
                            if (now >= quietEnd)
                                return;
                            long wait = quietEnd - now;
                            foreach (var m in queue)
                                wait = Math.Min(wait, m.Due - now);
                            Monitor.Wait(sync, (int)Math.Max(1, wait));
                            continue;
                        }
                    }
                    Run(next.Action);
                    quietEnd = System.Environment.TickCount64 + quietMillis;
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(saved);
            }
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // As on a device, an exception that escapes main-thread work goes to the runtime's
                // handlers; unless one of them handles it, it ends the run (here: it reaches the caller).
                if (!Android.Runtime.AndroidEnvironment.Raise(e))
                    throw;
            }
        }

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            readonly Looper looper;

            public LooperSynchronizationContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                looper.Enqueue(() => d(state), 0);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread)
                    d(state);
                else
                {
                    using (var done = new ManualResetEventSlim())
                    {
                        looper.Enqueue(() => { try { d(state); } finally { done.Set(); } }, 0);
                        done.Wait();
                    }
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
