/*
 * A text formatting state that raises PropertyChanged with the property's name for each of six
 * font attributes. Each setter stores the value and notifies only when it differs from the stored
 * one, so assigning an equal value stays silent.
 */
using System.Diagnostics.Contracts;

namespace Belrelio.Drawing
{
	public class TextSelection : Observable, ISupportText
	{
		string fontFamily;
		public string FontFamily
		{
			get { return fontFamily; }
			set
			{
				// Strings compare by value here, so assigning an equal string from another source
				// raises no notification.
				if (fontFamily != value)
				{
					fontFamily = value;
					RaisePropertyChanged("FontFamily");
				}
			}
		}

		double fontSize;
		public double FontSize
		{
			get { return fontSize; }
			set
			{
				// The double comparison uses !=, so assigning NaN counts as a change every time
				// and always notifies.
				if (fontSize != value)
				{
					fontSize = value;
					RaisePropertyChanged("FontSize");
				}
			}
		}

		bool isBold;
		public bool IsBold
		{
			get { return isBold; }
			set
			{
				if (isBold != value)
				{
					isBold = value;
					RaisePropertyChanged("IsBold");
				}
			}
		}

		bool isItalic;
		public bool IsItalic
		{
			get { return isItalic; }
			set
			{
				if (isItalic != value)
				{
					isItalic = value;
					RaisePropertyChanged("IsItalic");
				}
			}
		}

		bool isUnderline;
		public bool IsUnderline
		{
			get { return isUnderline; }
			set
			{
				if (isUnderline != value)
				{
					isUnderline = value;
					RaisePropertyChanged("IsUnderline");
				}
			}
		}

		bool isStrikeThrough;
		public bool IsStrikeThrough
		{
			get { return isStrikeThrough; }
			set
			{
				if (isStrikeThrough != value)
				{
					isStrikeThrough = value;
					RaisePropertyChanged("IsStrikeThrough");
				}
			}
		}
	}
}
