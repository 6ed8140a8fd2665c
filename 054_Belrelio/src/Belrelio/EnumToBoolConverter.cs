/*
 * Maps an enum value to a bool for one named member, such as a radio button per option, and back.
 */
using Avalonia.Data.Converters;
using System;
using System.Globalization;

namespace Belrelio
{
    public class EnumToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && parameter != null)
            {
                string enumValue = value.ToString();
                
                if(enumValue == null)
                {
                    throw new Exception();
                }
                
                string targetValue = parameter.ToString();

                // The comparison ignores case, so `TextAlign.Left` with parameter `"left"` gives
                // true.
                return enumValue.Equals(targetValue, StringComparison.InvariantCultureIgnoreCase);
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool b)
            {
                if (parameter != null)
                {
                    // `Enum.Parse` without the ignore-case flag is case-sensitive, so the
                    // parameter must match the member name exactly in this direction.
                    var parameterString = parameter.ToString() ?? throw new Exception();

                    if (b)
                    {
                        return Enum.Parse(targetType, parameterString);
                    }
                }
            }

            // An unchecked state yields null rather than a value, so unchecking one option leaves
            // selection to the option being checked.
            return null;
        }
    }
}
