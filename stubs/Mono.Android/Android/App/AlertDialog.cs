// Stand-in for Android's android.app.AlertDialog and AlertDialog.Builder (Mono.Android's Android.App.AlertDialog):
// a title, a message, an optional view, and up to three buttons whose handlers run when a button is pressed
// (PressButton, as the host example and tests do).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        readonly Dictionary<DialogButtonType, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons =
            new Dictionary<DialogButtonType, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Message { get; private set; }

        public virtual void SetMessage(string message)
        {
            Message = message;
        }

        public void SetView(View view)
        {
            SetContentView(view);
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            buttons[(DialogButtonType)whichButton] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
        }

        /// <summary>
        /// The text of a button, or null when the dialog has no such button.
        /// </summary>
        public string GetButtonText(DialogButtonType which)
        {
            KeyValuePair<string, EventHandler<DialogClickEventArgs>> b;
            return buttons.TryGetValue(which, out b) ? b.Key : null;
        }

        /// <summary>
        /// Presses a button: its handler runs, then the dialog is dismissed (as Android does).
        /// </summary>
        public void PressButton(DialogButtonType which)
        {
            KeyValuePair<string, EventHandler<DialogClickEventArgs>> b;
            if (!buttons.TryGetValue(which, out b))
                throw new InvalidOperationException("The dialog has no " + which + " button.");
            if (b.Value != null)
                b.Value(this, new DialogClickEventArgs());
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title, message;

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                dialog.SetTitle(title);
                dialog.SetMessage(message);
                return dialog;
            }
        }
    }
}
