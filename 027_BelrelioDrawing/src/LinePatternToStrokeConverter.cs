/*
 * WPF binding converter that turns a LinePattern into the stroke dash array from
 * GetStrokeDashArray. Converting back is not supported and always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Belrelio.Drawing
{
    public class LinePatternToStrokeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a LinePattern makes this cast throw.
            LinePattern linePattern = (LinePattern)value;
            return linePattern.GetStrokeDashArray();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
