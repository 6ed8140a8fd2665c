using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Measures text with WPF's FormattedText and images with WPF's decoders; the text measure of
	/// the WPF drawing contexts.
	/// </summary>
	public class XamlFontAnalyzerProvider : FontAnalyzerProvider, ITextMeasure
	{
		/// <summary>
		/// Natural size of the text, lines broken only at line breaks.
		/// </summary>
		public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
		{
			var formattedText = CreateFormattedText(text, font);
			return new Vector2D(formattedText.WidthIncludingTrailingWhitespace, formattedText.Height);
		}

		/// <summary>
		/// Size of the text wrapped to the width of size.
		/// </summary>
		public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
		{
			var formattedText = CreateFormattedText(text, font);
			if (size.X > 0 && size.X < double.MaxValue)
				formattedText.MaxTextWidth = size.X;
			return new Vector2D(formattedText.WidthIncludingTrailingWhitespace, formattedText.Height);
		}

		public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
		{
			var formattedText = CreateFormattedText(text.Replace("\r", "").Replace("\n", ""), font);
			return new Vector2D(formattedText.WidthIncludingTrailingWhitespace, formattedText.Height);
		}

		/// <summary>
		/// Size in drawing units at 96 DPI, with the pixel size and resolution of the image.
		/// </summary>
		public ImageSize MeasureImage(ImageData image)
		{
			using (var stream = new MemoryStream(image.ImageStream))
			{
				var frame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
				return new ImageSize(new Vector2D(frame.Width, frame.Height), frame.PixelWidth, frame.PixelHeight, frame.DpiX);
			}
		}

		private static FormattedText CreateFormattedText(string text, Font font)
		{
			var typeface = new Typeface(new FontFamily(font.FontFamily),
				font.IsItalic ? FontStyles.Italic : FontStyles.Normal,
				font.IsBold ? FontWeights.Bold : FontWeights.Normal,
				FontStretches.Normal);
			var formattedText = new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
				typeface, font.FontSize, Brushes.Black, 1.0);
			if (font.IsUnderline)
				formattedText.SetTextDecorations(TextDecorations.Underline);
			if (font.IsStrikeThrough)
				formattedText.SetTextDecorations(TextDecorations.Strikethrough);
			return formattedText;
		}
	}
}
