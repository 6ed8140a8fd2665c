/*
 * A text box for double values that sets a decimal number keyboard and converts between text and
 * number. Text is produced with the Format pattern, F3 by default, so 2.5 shows as 2.500. Text
 * that does not parse reads as 0.
 */
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Text;

namespace Android.Widget
{
	public class NumberEditor : TextBox<double>
	{

		public NumberEditor(Context context, IAttributeSet attrs = null) : base (context, attrs)
		{
			Init();
		}

		private void Init()
		{
			InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
			GetConvertor = o => string.Format("{0:" + Format + "}", o);
			SetConvertor = o => 
			{
				double value = 0;
				if (double.TryParse(o, out value)) 
				{
					return value;
				}
				return 0;
			};
		}

		public NumberEditor (System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
			Init();
		}

		string format = "F3";
		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				// Changing the pattern re-renders the current value, which is first parsed back
				// from the text, then raises both "Format" and "Text".
				if (format != value)
				{
					format = value;
					RaisePropertyChange ("Format");
					Text = GetConvertor(Value);
					RaisePropertyChange ("Text");
				}
			}
		}
	}
}
