/*
 * Gives a check state for whether a TextAlign value equals the alignment passed as the converter
 * parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belrelio.Drawing
{
    public class TextAlignCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            // A null value gives false; otherwise both the value and the parameter must be
            // TextAlign, or the casts throw.
            var ta = (TextAlign)value;
            var arg = (TextAlign)parameter;

            return ta == arg;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Ignores the incoming value and returns the parameter's alignment.
            return (TextAlign)parameter;
        }
    }
}
