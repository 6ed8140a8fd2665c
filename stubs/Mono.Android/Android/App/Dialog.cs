// Stand-in for Android's android.app.Dialog (Mono.Android's Android.App.Dialog): holds its content view, title and
// cancelable flag; Show puts it on Device.Dialogs until it is dismissed. Nothing is drawn.
using System;
using Android.Content;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public string Title { get; private set; }

        public View ContentView { get; private set; }

        public event EventHandler DismissEvent;

        public virtual void SetTitle(string title)
        {
            Title = title;
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public virtual void SetContentView(View view)
        {
            ContentView = view;
        }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            Device.Shown(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            Device.Dismissed(this);
            if (DismissEvent != null)
                DismissEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// The back key: dismisses a cancelable dialog.
        /// </summary>
        public virtual void OnBackPressed()
        {
            if (Cancelable)
                Dismiss();
        }
    }
}
