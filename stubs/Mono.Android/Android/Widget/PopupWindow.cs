// Stand-in for Android's android.widget.PopupWindow (Mono.Android's Android.Widget.PopupWindow): called members
// only. A shown popup holds its content view (attached to the window) until Dismiss; PopupWindow.Showing lists the
// popups that are up, so that the host or a test can reach their views.
using System;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class PopupWindow : Java.Lang.Object
    {
        static readonly List<PopupWindow> showing = new List<PopupWindow>();

        public PopupWindow(View contentView, int width, int height)
        {
            ContentView = contentView;
            Width = width;
        }

        /// <summary>The popups shown and not yet dismissed, oldest first.</summary>
        public static IReadOnlyList<PopupWindow> Showing
        {
            get { return showing.ToArray(); }
        }

        public View ContentView { get; set; }
        public int Width { get; set; }
        public bool Focusable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool OutsideTouchable { get; set; }
        public bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;

        /// <summary>Nothing is drawn here, so the background is not kept.</summary>
        public void SetBackgroundDrawable(Drawable background)
        {
        }

        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            Show();
        }

        public void ShowAsDropDown(View anchor, int xoff, int yoff)
        {
            Show();
        }

        /// <summary>Where the popup shows is not kept: there is no window placement here.</summary>
        void Show()
        {
            if (IsShowing || ContentView == null)
                return;
            IsShowing = true;
            showing.Add(this);
            ContentView.DispatchAttachedToWindow();
        }

        public void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            showing.Remove(this);
            ContentView.DispatchDetachedFromWindow();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
