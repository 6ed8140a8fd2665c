/*
 * One-way binding converter that turns a Vector2D into a point via AsPoint. The value must be a
 * Vector2D, and ConvertBack always throws NotSupportedException, so a two-way binding cannot write
 * back.
 */
namespace Belrelio.Drawing
{
	using System.Windows;
	using System.Windows.Data;
	using System.Globalization;
	using System;

	public class VectorToPointConverter: IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ((Vector2D)value).AsPoint();
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException ();
		}
	}
}
