/*
 * Typed base for binding converters: it casts the untyped binding value and forwards it to the
 * strongly typed overloads. ConvertBack throws unless a subclass overrides it.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Belrelio
{
    public abstract class ValueConverter<TProperty, TValue> : IValueConverter
    {
        public abstract TProperty Convert(TValue value);

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value with a value-type TValue such as bool throws on this cast.
            return Convert((TValue)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return ConvertBack((TProperty)value);
        }

        public virtual TValue ConvertBack(TProperty value)
        {
            throw new NotImplementedException();
        }
    }
}
