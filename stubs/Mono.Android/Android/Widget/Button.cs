// Stand-in for Android's android.widget.Button, CompoundButton, CheckBox and Checkable (Mono.Android's
// Android.Widget.Button, CompoundButton, CheckBox, ICheckable): called members only. A compound button toggles
// its checked state when clicked and raises CheckedChange.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public interface ICheckable
    {
        bool Checked { get; set; }
        void Toggle();
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
            Focusable = true;
        }
    }

    public abstract class CompoundButton : Button, ICheckable
    {
        bool isChecked;

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    RefreshDrawableState();
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs());
                }
            }
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// These arguments carry no IsChecked value, unlike Mono.Android's; a handler has to read
        /// Checked from the sender.
        /// </summary>
        public class CheckedChangeEventArgs : EventArgs
        {
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
