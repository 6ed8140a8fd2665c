// Stand-in for Android's android.os.Handler (Mono.Android's Android.OS.Handler): posts work to the main looper's
// queue (Device.RunUiQueue runs it).
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public Handler() : this(Looper.MainLooper)
        {
        }

        readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            return PostDelayed(action, 0);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Enqueue(action, delayMillis);
            return true;
        }
    }
}
