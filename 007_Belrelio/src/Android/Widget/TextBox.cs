/*
 * An EditText that reports text changes through INotifyPropertyChanged, either at once or deferred
 * until focus is lost. With UpdateOnLostFocus on, the default, each edit only sets textChanged,
 * and losing focus then raises a single "Text" change; with it off, every edit raises "Text".
 * Subclasses hook OnTextChanged and OnFocusChanged to add their own notifications.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Widget;
using Android.Views;

namespace Android.Widget
{
	public class TextBox : EditText, System.ComponentModel.INotifyPropertyChanged
	{
		public TextBox(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			Init();
		}

		public TextBox(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
			Init();
		}

		private void Init()
		{
			TextChanged += TextBox_TextChanged;
		}

		private void TextBox_TextChanged (object sender, Android.Text.TextChangedEventArgs e)
		{
			OnTextChanged ();
		}

		protected virtual void OnTextChanged()
		{
			if (!UpdateOnLostFocus)
			{
				RaisePropertyChange ("Text");
			} 
			else
			{
				textChanged = true;
			}
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing) 
			{
				TextChanged -= TextBox_TextChanged;
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Set by edits while notifications are deferred, and cleared when the deferred "Text"
		/// change is raised on focus loss.
		/// </summary>
		protected bool textChanged = false;

		bool updateOnLostFocus = true;
		public bool UpdateOnLostFocus
		{
			get
			{
				return updateOnLostFocus;
			}
			set
			{
				if (updateOnLostFocus != value)
				{
					updateOnLostFocus = value;
					RaisePropertyChange ("UpdateOnLostFocus");
				}
			}
		}

		protected override void OnFocusChanged (bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
		{
			base.OnFocusChanged (gainFocus, direction, previouslyFocusedRect);
			// Only a loss of focus flushes a pending change, and it does so once for a whole batch
			// of edits.
			if (UpdateOnLostFocus && !gainFocus && textChanged)
			{
				textChanged = false;
				RaisePropertyChange ("Text");
			}
		}

		protected void RaisePropertyChange(string propName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged (this, new PropertyChangedEventArgs (propName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
