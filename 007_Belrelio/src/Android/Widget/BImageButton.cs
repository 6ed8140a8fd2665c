/*
 * An image button that can act as a checkbox or radio button and can be bound to an ICommand,
 * reporting its changes through INotifyPropertyChanged. Checked, Checkable and Radio may come from
 * XML attributes. A click first runs the base click, then toggles Checked when Checkable, then
 * executes the command. The command's CanExecute drives Enabled, which also sets the button's
 * opacity, and Checked feeds the android checked state into the button's drawables.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using System.ComponentModel;
using Android.Views;

namespace Android.Widget
{
	public class BImageButton : ImageButton, ICheckable, System.ComponentModel.INotifyPropertyChanged
	{
		public BImageButton(Context context, IAttributeSet attrs = null) : base (context, attrs)  
		{
			if (attrs != null)
			{
				// The styled attributes are read once and then recycled; with no attribute set,
				// all three flags keep their false defaults.
				var a = context.ObtainStyledAttributes (attrs, Belrelio.Core.Resource.Styleable.BButtonAttributes, 0, 0);
				Checked = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checked, false);
				Checkable = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checkable, false);
				Radio = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_radio, false);
				a.Recycle ();
			}
		}

		public BImageButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Disabled buttons are drawn at 30% opacity and enabled ones fully opaque, so every
		/// Enabled change, including one made by UpdateState, changes how the button looks.
		/// </summary>
		public override bool Enabled { 
			get { 
				return base.Enabled;
			} 
			set {
				base.Enabled = value;
				if (!Enabled) {
					this.Alpha = 0.3f;
				} else {
					this.Alpha = 1f;
				}
			} 
		}

		#region Command
		System.Windows.Input.ICommand command = null;

		public System.Windows.Input.ICommand Command {
			get {
				return command;
			}
			// Swapping commands moves the CanExecuteChanged subscription from the old command to
			// the new one and then recomputes Enabled, so assigning null leaves the button
			// disabled.
			set {
				if (command != value) {
					if (command != null) {
						command.CanExecuteChanged -= command_CanExecuteChanged;
					}
					command = value;
					if (command != null) {
						command.CanExecuteChanged += command_CanExecuteChanged;
					}
					UpdateState ();
					RaisePropertyChanged ("Command");
				}
			}
		}
		/// <summary>
		/// Clearing the command here unsubscribes from CanExecuteChanged, so a command that
		/// outlives the view stops calling UpdateState on it.
		/// </summary>
		protected override void OnDetachedFromWindow ()
		{
			Command = null;
			base.OnDetachedFromWindow ();
		}


		protected override void Dispose (bool disposing)
		{
			if (disposing) 
			{
				Command = null;
			}
			base.Dispose (disposing);
		}
		void command_CanExecuteChanged (object sender, EventArgs e)
		{
			UpdateState ();
		}

		/// <summary>
		/// With no command the button is disabled; otherwise Enabled follows CanExecute, called
		/// with the button itself as the parameter.
		/// </summary>
		private void UpdateState()
		{
			if (command != null) {
				Enabled = Command.CanExecute (this);
			} else {
				Enabled = false;
			}
		}

		#endregion

		#region Radio
		bool radio;
		public bool Radio {
			get {
				return radio;
			}
			set {
				if (radio != value) {
					radio = value;
					RaisePropertyChanged ("Radio");
				}
			}
		}
		#endregion

		#region Checkable
		bool checkable;
		public bool Checkable {
			get {
				return checkable;
			}
			set {
				if (checkable != value) {
					checkable = value;
					RaisePropertyChanged ("Checkable");
				}
			}
		}
		#endregion

		/// <summary>
		/// The base click and its listeners run first, then the check state changes, then the
		/// command executes, and last a "Click" property change is raised; the base result is
		/// returned as is.
		/// </summary>
		public override bool PerformClick ()
		{
			bool b = base.PerformClick ();
			if (Checkable)
			{
				Toggle ();
			}
			if (Command != null)
			{
				Command.Execute (this);
			}
			RaisePropertyChanged ("Click");
			return b;
		}

		private bool _checked = false;
		public bool Checked
		{
			get
			{
				return _checked;
			}
			set
			{
				if (_checked != value) {
					_checked = value;
					RaisePropertyChanged ("Checked");
					RefreshDrawableState ();
				}
			}
		}

		/// <summary>
		/// A click on a radio button only turns it on: if it is already checked it stays checked,
		/// and it is turned off only by setting Checked.
		/// </summary>
		public void Toggle()
		{
			if (!Radio) {
				Checked = !Checked;
			} else {
				Checked = true;
			}
		}

		/// <summary>
		/// Holds the single android checked state, which is merged into the drawable state while
		/// Checked is true.
		/// </summary>
		static int[] checkedStateSet = new int[]
		{
			Android.Resource.Attribute.Checked
		};

		public override int[] OnCreateDrawableState (int extraSpace)
		{
			// One extra slot is requested so the checked state fits when it is merged into the
			// array the base returns.
			int[] drawableState = base.OnCreateDrawableState (extraSpace + 1);
			if (Checked)
				drawableState = View.MergeDrawableStates (drawableState, checkedStateSet);
			return drawableState;
		}

		protected override void DrawableStateChanged ()
		{
			base.DrawableStateChanged ();
			// PostInvalidate queues a redraw so the new drawable state gets painted.
			PostInvalidate ();
		}

		protected virtual void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

	}
}
