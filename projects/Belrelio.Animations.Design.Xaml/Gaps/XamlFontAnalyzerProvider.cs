using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Measures text with WPF's FormattedText and images with WPF's bitmap decoder.
    /// </summary>
    public class XamlFontAnalyzerProvider : ITextMeasure
    {
        private static FormattedText Format(string text, Belrelio.Drawing.Font font)
        {
            var typeface = new Typeface(new FontFamily(font.FontFamily), font.IsItalic ? FontStyles.Italic : FontStyles.Normal,
                font.IsBold ? FontWeights.Bold : FontWeights.Normal, FontStretches.Normal);
            return new FormattedText(text ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, font.FontSize, Brushes.Black, 1.0);
        }

        public Vector2D MeasureText(string text, Belrelio.Drawing.Font font, TextFormat textFormat = default)
        {
            var formatted = Format(text, font);
            return new Vector2D(formatted.WidthIncludingTrailingWhitespace, formatted.Height);
        }

        public Vector2D MeasureText(string text, Belrelio.Drawing.Font font, Vector2D size, TextFormat textFormat = default)
        {
            var formatted = Format(text, font);
            formatted.MaxTextWidth = size.X;
            return new Vector2D(formatted.WidthIncludingTrailingWhitespace, formatted.Height);
        }

        public Vector2D MeasureTextLine(string text, Belrelio.Drawing.Font font, TextFormat textFormat = default)
        {
            return MeasureText(text, font, textFormat);
        }

        public ImageSize MeasureImage(ImageData image)
        {
            var frame = BitmapDecoder.Create(new MemoryStream(image.ImageStream), BitmapCreateOptions.None, BitmapCacheOption.OnLoad).Frames[0];
            return new ImageSize(new Vector2D(frame.Width, frame.Height), frame.PixelWidth, frame.PixelHeight, frame.DpiX);
        }
    }
}
