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
            Height = height;
        }

        /// <summary>The popups shown and not yet dismissed, oldest first.</summary>
        public static IReadOnlyList<PopupWindow> Showing
        {
            get { return showing.ToArray(); }
        }

        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool OutsideTouchable { get; set; }
        public Drawable Background { get; private set; }
        public bool IsShowing { get; private set; }

        /// <summary>Where the popup was shown: window coordinates, or the anchor and offsets of a drop-down.</summary>
        public int X { get; private set; }
        public int Y { get; private set; }
        public View Anchor { get; private set; }

        public event EventHandler DismissEvent;

        public void SetBackgroundDrawable(Drawable background)
        {
            Background = background;
        }

        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            Show(null, x, y);
        }

        public void ShowAsDropDown(View anchor)
        {
            ShowAsDropDown(anchor, 0, 0);
        }

        public void ShowAsDropDown(View anchor, int xoff, int yoff)
        {
            Show(anchor, xoff, yoff);
        }

        void Show(View anchor, int x, int y)
        {
            if (IsShowing || ContentView == null)
                return;
            Anchor = anchor;
            X = x;
            Y = y;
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
