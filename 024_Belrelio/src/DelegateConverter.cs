/*
 * Value converter built from two delegates: Convert casts the incoming value to TObject and hands
 * it to ConvertFunction, while ConvertBack uses ConvertBackFunction when set and otherwise throws
 * NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Belrelio
{
    public class DelegateConverter<TProperty, TObject> : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An incompatible value makes this cast throw before ConvertFunction runs.
            return ConvertFunction((TObject)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (ConvertBackFunction != null)
                return ConvertBackFunction((TProperty)value);
            else
                throw new System.NotSupportedException();
        }

        public Func<TObject, TProperty> ConvertFunction { get; set; }
        public Func<TProperty, TObject> ConvertBackFunction { get; set; }
    }
}
