// Stand-in for Android's android.widget.Toast (Mono.Android's Android.Widget.Toast, ToastLength): called members
// only. Show writes the text to the standard error stream and keeps it in Toast.LastShown for the host or a test.
using System;
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        public static Toast LastShown { get; private set; }

        public string Text { get; private set; }
        public ToastLength Duration { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text, duration);
        }

        public void Show()
        {
            LastShown = this;
            Console.Error.WriteLine("Toast: " + Text);
        }
    }
}
