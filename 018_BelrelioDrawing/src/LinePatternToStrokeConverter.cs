/*
 * Turns a LinePattern into the stroke dash array it reports; any other value, including null,
 * gives null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belrelio.Drawing
{
    public class LinePatternToStrokeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var linePattern = value as LinePattern;

            if (linePattern != null)
            {
                return linePattern.GetStrokeDashArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// One-way only: converting back throws NotImplementedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
