/*
 * Value converter that calls a named public method on MethodSource, passing the bound value as its
 * single argument and returning the method's result; converting back is not supported.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Belrelio
{
    public class MethodConverter : IValueConverter
    {
        MethodInfo methodInfo;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The lookup runs on the first Convert and is kept, so later changes to MethodSource
            // or MethodName do not reselect the method.
            if (methodInfo == null)
            {
                if (this.MethodSource == null)
                    throw new Exception();

                methodInfo = MethodSource.GetType().GetMethod(MethodName);
                if (methodInfo == null)
                    throw new Exception();
            }

            return methodInfo.Invoke(MethodSource, new object[] { value });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object MethodSource { get; set; }

        public string MethodName { get; set; }
    }
}
