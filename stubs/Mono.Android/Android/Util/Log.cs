// Stand-in for Android's android.util.Log (Mono.Android's Android.Util.Log): called members only; writes to the
// standard error stream, as logcat would show it.
using System;

namespace Android.Util
{
    public static class Log
    {
        public static int Error(string tag, string msg)
        {
            return Write("E", tag, msg);
        }

        static int Write(string level, string tag, string msg)
        {
            string line = level + "/" + tag + ": " + msg;
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
