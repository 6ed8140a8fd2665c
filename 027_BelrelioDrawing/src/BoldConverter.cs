/*
 * Maps a bound boolean to a WPF font weight, Bold for true and Normal for false; converting back
 * is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Belrelio.Drawing
{
	public class BoldConverter: IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The unboxing cast throws if the value is null or not a bool.
			var isBold = (bool) value;
			return isBold ? FontWeights.Bold : FontWeights.Normal;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
