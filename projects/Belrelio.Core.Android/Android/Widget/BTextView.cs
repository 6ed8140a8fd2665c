/*
 * BTextView ties a TextView to an ICommand. Setting Command moves the CanExecuteChanged
 * subscription to the new command and sets Enabled from CanExecute. PerformClick runs the platform
 * click first, then Execute with the view as parameter. BButton puts a checked state in front of
 * that click: when Checkable, it toggles Checked before the command runs, so the command reads the
 * new state. BCheckBox turns CheckedChange into a PropertyChanged for Checked, so a TwoWay binding
 * can write it back.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// A text view that runs its Command when clicked and follows the command's CanExecute for its
    /// enabled state.
    /// </summary>
    public class BTextView : TextView, INotifyPropertyChanged
    {
        ICommand command;

        public BTextView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public ICommand Command
        {
            get { return command; }
            set
            {
                // Assigning the same command again does nothing, so no duplicate subscription and
                // no needless notification.
                if (command != value)
                {
                    // Unhooking the old command first means a replaced command's CanExecuteChanged
                    // no longer changes this view's Enabled.
                    if (command != null)
                        command.CanExecuteChanged -= command_CanExecuteChanged;
                    command = value;
                    if (command != null)
                        command.CanExecuteChanged += command_CanExecuteChanged;
                    // Applies the new command's CanExecute at once; with a null command,
                    // UpdateState does nothing and the view keeps its last Enabled value.
                    UpdateState();
                    RaisePropertyChanged("Command");
                }
            }
        }

        /// <summary>
        /// The text colour as a property, for bindings.
        /// </summary>
        public Android.Graphics.Color TextColor
        {
            // CurrentTextColor is the packed ARGB int the view draws with now, wrapped here as a
            // Color.
            get { return new Android.Graphics.Color(CurrentTextColor); }
            set { SetTextColor(value); }
        }

        void command_CanExecuteChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void UpdateState()
        {
            // The view itself is the command parameter, here and in Execute, so a command can
            // decide per view.
            if (command != null)
                Enabled = command.CanExecute(this);
        }

        public override bool PerformClick()
        {
            // The base click runs first, and its result (whether a click listener handled it) is
            // returned unchanged whether or not a command ran.
            bool b = base.PerformClick();
            if (Command != null)
                Command.Execute(this);
            return b;
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// A BTextView that can act as a check or radio button (read from the checked, checkable and
    /// radio attributes); a click toggles it before the command runs.
    /// </summary>
    public class BButton : BTextView, ICheckable
    {
        bool radio;
        bool checkable;
        bool isChecked;

        public BButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            Clickable = true;
            // Created from code without attributes, all three flags stay false.
            if (attrs != null)
            {
                var a = context.ObtainStyledAttributes(attrs, Belrelio.Core.Resource.Styleable.BButtonAttributes, 0, 0);
                // The fields start false, so each setter here raises PropertyChanged only when the
                // attribute reads true.
                Checked = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checked, false);
                Checkable = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checkable, false);
                Radio = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_radio, false);
                // Recycle hands the TypedArray back to the platform; it must not be read after
                // this.
                a.Recycle();
            }
        }

        public bool Radio
        {
            get { return radio; }
            set
            {
                if (radio != value)
                {
                    radio = value;
                    RaisePropertyChanged("Radio");
                }
            }
        }

        public bool Checkable
        {
            get { return checkable; }
            set
            {
                if (checkable != value)
                {
                    checkable = value;
                    RaisePropertyChanged("Checkable");
                }
            }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    RaisePropertyChanged("Checked");
                    // Asks the platform to recompute the drawable state after the change.
                    RefreshDrawableState();
                }
            }
        }

        /// <summary>
        /// A radio button is only turned on by a click, never off.
        /// </summary>
        public void Toggle()
        {
            // With Radio false, a click turns true into false and false into true; with Radio
            // true, Checked becomes true every time, so clicking a checked radio again raises
            // nothing.
            Checked = !Radio ? !Checked : true;
        }

        public override bool PerformClick()
        {
            // Toggling before base.PerformClick means the command and any click listener already
            // see the changed Checked.
            if (Checkable)
                Toggle();
            return base.PerformClick();
        }
    }

    public class BImageView : ImageView
    {
        public BImageView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A check box whose Checked a binding can follow both ways.
    /// </summary>
    public class BCheckBox : CheckBox, INotifyPropertyChanged
    {
        public BCheckBox(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            // CheckedChange fires for taps and for changes made from code, so a binding hears
            // both; Binding's updatingTarget flag keeps a model-driven change from being written
            // back.
            CheckedChange += (s, e) => RaisePropertyChanged("Checked");
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
