/*
 * Gives a check state for whether a VAlign value equals the alignment passed as the converter
 * parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belrelio.Drawing
{
    public class VerticalAlignCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            // A null value gives false; otherwise both the value and the parameter must be VAlign,
            // or the casts throw.
            var ta = (VAlign)value;
            var arg = (VAlign)parameter;

            return ta == arg;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Ignores the incoming value and returns the parameter's alignment.
            return (VAlign)parameter;
        }
    }
}
