/*
 * Converts a Belrelio.Color to a WPF Color with AsXamlColor and back with FromXamlColor, so a
 * binding can work in both directions.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    using Color = System.Windows.Media.Color;

    public class XamlColorConverter : ValueConverter<Color, Belrelio.Color>
    {
        public override Color Convert(Belrelio.Color value)
        {
            return value.AsXamlColor();
        }

        public override Belrelio.Color ConvertBack(Color value)
        {
            return value.FromXamlColor();
        }
    }
}
