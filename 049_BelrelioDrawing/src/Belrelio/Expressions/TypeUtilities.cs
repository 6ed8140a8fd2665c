using System;
using System.Globalization;

namespace Belrelio.Expressions
{
    /// <summary>
    /// Converts the values met during evaluation.
    /// </summary>
    public static class TypeUtilities
    {
        /// <summary>
        /// Converts value to destinationType. A value of that type is returned as is, any value
        /// converts to string (numbers with the invariant culture), and IConvertible values
        /// convert among themselves, e.g. the string "3" to the double 3.
        /// </summary>
        /// <returns>
        /// The converted value, or null when value is null or cannot be converted.
        /// </returns>
        public static object CastType(object value, Type destinationType)
        {
            if (value == null)
            {
                return null;
            }
            if (destinationType.IsInstanceOfType(value))
            {
                return value;
            }
            if (destinationType == typeof(string))
            {
                var formattable = value as IFormattable;
                if (formattable != null)
                {
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                }
                return value.ToString();
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(destinationType))
            {
                try
                {
                    return Convert.ChangeType(value, destinationType, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
                catch (OverflowException)
                {
                }
            }
            return null;
        }
    }
}
