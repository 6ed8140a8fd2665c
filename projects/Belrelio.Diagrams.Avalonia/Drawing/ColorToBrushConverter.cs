using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Avalonia.Data.Converters;
using Avalonia.Media;

namespace Belrelio.Drawing;

/// <summary>
/// A solid brush of a Belrelio color; in a multi-binding the brush of the first bound value that
/// is a color.
/// </summary>
public class ColorToBrushConverter : ValueConverter<IBrush, Color>, IMultiValueConverter
{
    public override IBrush Convert(Color value)
    {
        return new SolidColorBrush(value.AsXamlColor());
    }

    public object Convert(IList<object> values, Type targetType, object parameter, CultureInfo culture)
    {
        var color = values.OfType<Color>().Cast<Color?>().FirstOrDefault();
        return color == null ? null : Convert(color.Value);
    }
}
