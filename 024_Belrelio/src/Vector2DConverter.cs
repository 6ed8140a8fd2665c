/*
 * TypeConverter that lets a Vector2D be written as text and read back from text, both using the
 * culture passed in, with Vector2D.ToString and Vector2D.Parse doing the formatting and parsing.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Belrelio
{
    public class Vector2DConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
        {
            if (type == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, type);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value != null)
            {
                // A non-null value that is not a Vector2D throws InvalidCastException here, before
                // the destination type is checked.
                Vector2D v = (Vector2D)value;

                if (destinationType == typeof(string))
                {
                    return v.ToString(culture);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, Type type)
        {
            if (type == typeof(string))
            {
                return true;
            }

            if (type == typeof(Double))
            {
                return true;
            }

            return base.CanConvertTo(context, type);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                return Vector2D.Parse((string)value, culture);
            }

            // Values that are not strings, including Double, go to the base converter.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
