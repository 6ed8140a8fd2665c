/*
 * Adds a typed Value on top of the notifying text box, using two converters: SetConvertor parses
 * the text into a value and GetConvertor formats a value into text. Reading Value with no parser
 * gives default(T), and writing it with no formatter throws. A "Value" change is raised alongside
 * "Text" and follows the same rule of immediate or on-focus-loss notification.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Graphics;

namespace Android.Widget
{
	public class TextBox<T> : TextBox
	{
		public TextBox(Context context, IAttributeSet attrs = null) : base (context, attrs)
		{}

		public TextBox(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		public TextBox(Context context, Func<T, string> getConvertor, Func<string, T> setConvertor = null) : base(context)
		{
			GetConvertor = getConvertor;
			SetConvertor = setConvertor;
		}

		public Func<string, T> SetConvertor{ get; set; }
		public Func<T, string> GetConvertor { get; set; }

		public T Value
		{
			get
			{
				if (SetConvertor != null) 
				{
					return SetConvertor (Text);
				}
				return default(T);
			}
			set
			{
				if (GetConvertor != null)
				{
					string text = GetConvertor (value);
					// Text and the "Value" notification change only when the formatted text
					// differs, so setting an equal value raises nothing.
					if (text != Text)
					{
						Text = text;
						RaisePropertyChange ("Value");
					}
				} 
				else 
				{
					throw new Exception ("GetConvertor is null");
				}
			}
		}

		protected override void OnFocusChanged (bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
		{
			// Runs before the base call, which clears textChanged on focus loss, so the pending
			// flag can still be seen here.
			if (UpdateOnLostFocus && textChanged) 
			{
				RaisePropertyChange ("Value");
			}
			base.OnFocusChanged (gainFocus, direction, previouslyFocusedRect);
		}

		protected override void OnTextChanged ()
		{
			base.OnTextChanged ();
			if (!UpdateOnLostFocus)
			{
				RaisePropertyChange ("Value");
			}
		}
	}
}
