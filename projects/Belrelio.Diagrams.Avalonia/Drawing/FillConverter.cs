using System;
using System.Globalization;
using System.IO;
using Avalonia.Data.Converters;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using SkiaSharp;

namespace Belrelio.Drawing;

/// <summary>
/// The brush of a fill pattern: a solid fill as a solid brush, any other fill drawn by the Skia
/// drawing context into a Width x Height bitmap that the brush stretches over the target.
/// </summary>
public class FillConverter : IValueConverter
{
    public double Width { get; set; } = 32;

    public double Height { get; set; } = 32;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var fillPattern = value as FillPattern;
        if (fillPattern == null)
        {
            // Non-fill values, null included, bind as a null brush.
            return null;
        }
        if (fillPattern is SolidFill solidFill)
        {
            return new SolidColorBrush(solidFill.Color.AsXamlColor());
        }
        int width = Math.Max(1, (int)Width), height = Math.Max(1, (int)Height);
        using var surface = SKSurface.Create(new SKImageInfo(width, height));
        var context = new Skia.SkiaDrawingContext();
        context.StartDraw(surface.Canvas);
        context.DrawRectangle(new Vector2D(0, 0), new Vector2D(width, height), 0, fillPattern.AlignToBounds(new Rectangle2D(0, 0, width, height)), null);
        context.EndDraw();
        using var image = surface.Snapshot();
        using var data = image.Encode(SKEncodedImageFormat.Png, 100);
        using var stream = new MemoryStream(data.ToArray());
        return new ImageBrush(new Bitmap(stream)) { Stretch = Stretch.Fill };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
