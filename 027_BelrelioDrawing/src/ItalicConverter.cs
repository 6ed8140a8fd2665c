namespace Belrelio.Drawing
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Converter for converting booleans into italic or normal versions of a font style.
    /// </summary>
    public class ItalicConverter : IValueConverter
    {
        /// <summary>
        /// Convert true/false to the italic or normal style.
        /// </summary>
        /// <param name="value">Italic or not.</param>
        /// <param name="targetType">Ignores.</param>
        /// <param name="parameter">Ignores.</param>
        /// <param name="culture">Ignores.</param>
        /// <returns>Italic or normal style.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // The cast throws if the value is null or not a bool, so bind this only to bool
            // sources.
            return (bool)value ? FontStyles.Italic : FontStyles.Normal;
        }

        /// <summary>
        /// Convert back isn't implemented. Throw exception if called.
        /// </summary>
        /// <exception cref="NotImplementedException"/>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter; bindings using it must not be TwoWay.
            throw new NotImplementedException();
        }
    }
}
