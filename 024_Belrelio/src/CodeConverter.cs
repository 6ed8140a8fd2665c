/*
 * Lets code-behind supply conversion logic for a binding by handling events instead of writing a
 * converter class. Each Convert or ConvertBack call wraps its four arguments in a fresh
 * CodeConverterEventArgs, raises the matching event, and hands back whatever Result the handler
 * left. In a design tool both directions return null without raising anything.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Belrelio
{
    public class CodeConverter: IValueConverter
    {
        public event EventHandler<CodeConverterEventArgs> Convertion;
        public event EventHandler<CodeConverterEventArgs> BackConvertion;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning early here means handlers never run in the designer.
            if (System.ComponentModel.DesignerProperties.IsInDesignTool)
                return null;

            if (Convertion != null)
            {
                var e = new CodeConverterEventArgs(value, targetType, parameter, culture);
                
                Convertion(this, e);

                // Every subscribed handler sees the same args, so the last one to set Result
                // decides; a handler that never sets it yields null.
                return e.Result;
            }
            // Converting with no handler attached fails instead of passing the value through.
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (System.ComponentModel.DesignerProperties.IsInDesignTool)
                return null;

            if (BackConvertion != null)
            {
                var e = new CodeConverterEventArgs(value, targetType, parameter, culture);

                BackConvertion(this, e);

                return e.Result;
            }

            throw new NotImplementedException();
        }
    }

    public class CodeConverterEventArgs : EventArgs
    {
        public CodeConverterEventArgs(object value, Type targetType, object parameter, CultureInfo culture)
        {
            this.Value = value;
            this.TargetType = targetType;
            this.Parameter = parameter;
            this.Culture = culture;
        }

        public object Value { get; private set; }
        public Type TargetType { get; private set; }
        public object Parameter { get; private set; }
        public CultureInfo Culture { get; private set; }

        /// <summary>
        /// The only writable member; the inputs are fixed at construction.
        /// </summary>
        public object Result { get; set; }
    }
}
