/*
 * Base for typed converters: subclasses override typed Convert and optionally ConvertBack, and
 * this class adapts them to WPF's object-based interface.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Belrelio
{
	public abstract class ValueConverter<TProperty, TValue> : IValueConverter
	{
		protected ValueConverter()
		{
		}

		public abstract TProperty Convert(TValue value);
		public virtual TValue ConvertBack(TProperty value)
		{
			throw new NotImplementedException();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any failure, such as a wrong type or null for a value-type source, returns null
			// instead of throwing.
			try
			{
				return Convert((TValue)value);
			}
			catch
			{
				return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ConvertBack((TProperty)value);
		}
	}
}
