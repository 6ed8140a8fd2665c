// Stand-in for Android's android.widget.Toast (Mono.Android's Android.Widget.Toast, ToastLength): called members
// only. Show writes the text to the standard error stream.
using System;
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Console.Error.WriteLine("Toast: " + text);
        }
    }
}
