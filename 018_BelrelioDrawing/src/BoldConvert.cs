/*
 * Two converters map a bool to font settings for binding: true gives bold or italic, and false or
 * the default gives normal.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class BoldConverter : ValueConverter<FontWeight, bool>
    {
        public override FontWeight Convert(bool value)
        {
            if(!value)
            {
                return FontWeights.Normal;
            }else
            {
                return FontWeights.Bold;
            }
        }
    }

    /// <summary>
    /// Same mapping as BoldConverter, with italic in place of bold.
    /// </summary>
    public class ItalicConverter : ValueConverter<FontStyle, bool>
    {
        public override FontStyle Convert(bool value)
        {
            if(!value)
            {
                return FontStyles.Normal;
            }else
            {
                return FontStyles.Italic;
            }
        }
    }
}
