/*
 * Compound menu entry that mirrors its state onto an inner BButton, found by the ImageName id,
 * which shows an icon glyph, and onto a BTextView label. Checked, Checkable and Radio can be set
 * from XML attributes. Command is forwarded to the inner button, and its CanExecuteChanged event
 * re-syncs the check state and text colour. A click toggles the check state when the entry is
 * checkable, runs the command with this view as its parameter, and then raises a "Click" property
 * change.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Content.Res;
using Belrelio.Core;
using Android.Runtime;
using Android.Util;
using Color = Android.Graphics.Color;

namespace Android.Widget
{
	public class MenuButton : CustomView, ICheckable
	{
		ICommand command;
		bool radio;
		bool checkable;
		bool isChecked;
		string imageName = "";
		string text = "";

		public MenuButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			Clickable = true;
			if (attrs != null)
			{
				// Reads checked, checkable and radio from the BButtonAttributes styleable; each
				// one defaults to false when absent.
				TypedArray a = context.ObtainStyledAttributes(attrs, Belrelio.Core.Resource.Styleable.BButtonAttributes, 0, 0);

				Checked = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checked, false);
				Checkable = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_android_checkable, false);
				Radio = a.GetBoolean(Belrelio.Core.Resource.Styleable.BButtonAttributes_radio, false);

				// Recycle hands the TypedArray back to Android, so it must not be read after this
				// point.
				a.Recycle();
			}
		}

		public MenuButton(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.MenuButton;
		}

		public string ImageName
		{
			get { return imageName; }
			set
			{
				if (imageName != value)
				{
					imageName = value;
					TextView btn = FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ImageName);
					btn.Text = imageName;
					// The text is rendered as an icon glyph in the grapholiteicons font rather
					// than as readable words.
					btn.Typeface = CustomFonts.GetFont("grapholiteicons");
					RaisePropertyChanged(nameof(ImageName));
				}
			}
		}

		public string Text
		{
			get { return text; }
			set
			{
				if (text != value)
				{
					text = value;
					FindViewById<BTextView>(Belrelio.Diagrams.UI.Resource.Id.Text).Text = text;
					RaisePropertyChanged(nameof(Text));
				}
			}
		}

		public ICommand Command
		{
			get { return command; }
			set
			{
				if (command != value)
				{
					if (command != null)
					{
						// Unsubscribes from the previous command so that it no longer refreshes
						// this view.
						command.CanExecuteChanged -= command_CanExecuteChanged;
					}
					command = value;
					BButton target = FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ImageName);
					target.Command = command;
					if (command != null)
					{
						command.CanExecuteChanged += command_CanExecuteChanged;
					}
					// Re-syncs the inner button's checkable flag, check state and colour after the
					// command changes.
					UpdateState();
					RaisePropertyChanged(nameof(Command));

				}
			}
		}

		private void command_CanExecuteChanged(object sender, EventArgs e)
		{
			UpdateState();
		}

		void UpdateState()
		{
			var target = FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ImageName);
			target.Checkable = Checkable;
			target.Checked = Checked;
			// White text marks the checked state and black text the unchecked state.
			if (isChecked)
			{
				target.SetTextColor(Color.White);
			}
			else
			{
				target.SetTextColor(Color.Black);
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
					FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ImageName).Radio = radio;
					RaisePropertyChanged(nameof(Radio));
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
					FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ImageName).Checkable = checkable;
					RaisePropertyChanged(nameof(Checkable));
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
					UpdateState();
					RaisePropertyChanged(nameof(Checked));
				}
			}
		}

		public void Toggle()
		{
			// A plain checkable button flips on each toggle; a radio button is only ever set to
			// checked here, so repeated clicks keep it on.
			if (!Radio)
			{
				Checked = !Checked;
			}
			else
			{
				Checked = true;
			}
		}

		protected override void OnDetachedFromWindow()
		{
			// Clearing Command removes the CanExecuteChanged handler before the view leaves the
			// window.
			Command = null;
			base.OnDetachedFromWindow();
		}

		public override bool PerformClick()
		{
			// Base click handling runs first, and its result is returned regardless of the toggle
			// or command.
			var handled = base.PerformClick();
			if (Checkable)
			{
				Toggle();
			}
			if (Command != null)
			{
				// The command receives this MenuButton as its parameter, after the check state has
				// already been toggled.
				Command.Execute(this);
			}
			// Click is not a property; the property-change event is reused to tell listeners that
			// a click happened.
			RaisePropertyChanged("Click");
			return handled;
		}
	}
}
