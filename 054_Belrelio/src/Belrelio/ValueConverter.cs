/*
 * Typed base for single-direction binding converters. Subclasses implement `Convert` from `TValue`
 * to `TProperty` and may override `ConvertBack`.
 */
using Avalonia.Data;
using Avalonia.Data.Converters;
using System;
using System.Globalization;

namespace Belrelio
{
    public abstract class ValueConverter<TProperty, TValue> : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A failed cast, such as null for a value-type `TValue`, lands in the catch like
                // any other exception.
                return Convert((TValue)value);
            }
            catch (Exception ex)
            {
                // Return the exception as a BindingNotification with an error
                return new BindingNotification(ex, BindingErrorType.Error);
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Not wrapped: cast failures and the default `NotImplementedException` propagate to
            // the caller.
            return ConvertBack((TProperty)value);
        }
        public abstract TProperty Convert(TValue value);
        public virtual TValue ConvertBack(TProperty value)
        {
            throw new NotImplementedException();
        }
    }
}
