namespace Belrelio.Drawing
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// The FillConverter class.
    /// </summary>
    public class FillConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The brush of the fill pattern, or null.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var fillPattern = value as FillPattern;

            if (fillPattern != null)
            {
                // The brush comes from the visitor, not from FillPattern.GetBrush, so it follows
                // that visitor's rules.
                return SilverlightFillPatternVisitor.GetBrush(fillPattern);
            }

            // Non-fill values, null included, bind as a null brush.
            return null;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="System.NotImplementedException">Always thrown.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
