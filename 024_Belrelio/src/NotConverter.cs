/*
 * Inverts a boolean for one-way bindings: Convert returns the negation, and ConvertBack throws, so
 * writing back through a two-way binding fails.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belrelio
{
    public class NotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
