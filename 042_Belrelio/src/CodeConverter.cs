/*
 * Lets code-behind supply conversion logic by handling events: each conversion raises an event
 * with fresh CodeConverterEventArgs and returns whatever handlers left in its Result.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Belrelio
{
	public class CodeConverter : IValueConverter
	{
		public event EventHandler<CodeConverterEventArgs> Convertion;
		public event EventHandler<CodeConverterEventArgs> BackConvertion;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// All handlers share one args object, so the last to set Result wins; with none, this
			// throws, and nothing here catches it.
			if (Convertion != null)
			{
				var args = new CodeConverterEventArgs(value, targetType, parameter);
				Convertion(this, args);
				return args.Result;
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (BackConvertion != null)
			{
				var args = new CodeConverterEventArgs(value, targetType, parameter);
				BackConvertion(this, args);
				return args.Result;
			}
			else
			{
				throw new NotImplementedException();
			}
		}
	}
}
