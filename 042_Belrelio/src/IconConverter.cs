/*
 * Renders one glyph from the bundled icon font as a 32 by 32 DrawingImage; the first character of
 * the converter parameter picks the glyph and the bound value is ignored.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace Belrelio
{
	public class IconConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var typeface = new GlyphTypeface(new Uri("pack://application:,,,/Belrelio.Core.Xaml;component/Resources/grapholiteicons.ttf"));
			double pointSize = 30;
			// The parameter must be a non-empty string whose first character is in the font,
			// otherwise this throws uncaught.
			var glyphIndex = typeface.CharacterToGlyphMap[((string)parameter)[0]];
			// Advance widths are fractions of the em, so scaling by 30 gives the width at this
			// size.
			var advanceWidth = typeface.AdvanceWidths[glyphIndex] * pointSize;

			var glyphRun = new GlyphRun(typeface, 0, false, 30, new ushort[] { glyphIndex }, new Point(1, 31), new double[] { advanceWidth }, null, null, null, null, null, null);
			var drawing = new GlyphRunDrawing(Brushes.Black, glyphRun);


			// The transparent square fixes the image bounds at 32 by 32 whatever the glyph's own
			// extent.
			var background = new GeometryDrawing(Brushes.Transparent, new Pen(Brushes.Red, 0),
				new RectangleGeometry(new Rect(0, 0, 32, 32)));
			var drawingGroup = new DrawingGroup
			{
				Children = { background, drawing }
			};
			return new DrawingImage(drawingGroup);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
