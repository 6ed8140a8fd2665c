/*
 * Two text editors built on TextBox<T>, each configuring an input type and a pair of converters in
 * Init, which both constructors call. GetConvertor turns the bound Value into display text and
 * SetConvertor turns typed text back into a value. NumberEditorInt also re-renders its text
 * whenever Format changes.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Text;
using Android.Util;
using Android.Views;


namespace Android.Widget
{
	/// <summary>
	/// Сохраняет значение в BindProperty и преобразует его в текст
	/// </summary>
	public class BTextBox : TextBox<string>
	{
		public BTextBox(Android.Content.Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			Init();
		}

		void Init()
		{
			InputType = Android.Text.InputTypes.ClassText;
			// Both converters are identity functions, so text and value are the same string.
			GetConvertor = (o) => o;
			SetConvertor = (o) => o;
		}
		
		public BTextBox(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Init();
		}
	}

	/// <summary>
	/// Числовой редактор
	/// </summary>
	public class NumberEditorInt : TextBox<int>
	{
		private string format = "F0";

		public NumberEditorInt(Android.Content.Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			Init();
		}

		void Init()
		{
			InputType = Android.Text.InputTypes.ClassNumber;
			// For example, Value 5 with Format "F2" gives "5.00".
			GetConvertor = (o) => string.Format("{0:" + this.Format + "}", o);
			SetConvertor = (o) =>
			{
				int v = 0;
				// Empty or unparsable text, including numbers outside the int range, becomes 0.
				if (int.TryParse(o, out v))
					return v;
				
				return 0;
			};
		}


		public NumberEditorInt(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Init();
		}

		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				if (format != value)
				{
					format = value;
					this.RaisePropertyChange(nameof(Format));
					// The existing Value is re-rendered with the new format.
					this.Text = GetConvertor(this.Value);
					this.RaisePropertyChange(nameof(Text));
				}
			}
		}
	}
}
