/*
 * Renders one character of an embedded icon font as a 32-by-32 DrawingImage for binding. The bound
 * value is ignored and the converter parameter's first character picks the glyph, so a null or
 * empty parameter throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;

namespace Belrelio.Diagrams
{
	public class IconConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var glyphTypeface = new GlyphTypeface(new Uri("pack://application:,,,/Belrelio.Diagrams.UI.Xaml;component/Resources/grapholiteicons.ttf"));
			var FontSize = 30.0;
			// The map lookup throws when the font has no glyph for that character.
			var index = glyphTypeface.CharacterToGlyphMap[((string)parameter)[0]];
			// Advance widths are in em units, so scaling by the font size gives device units.
			var width = glyphTypeface.AdvanceWidths[index] * FontSize;

			// Create the GlyphRun
			var gr = new GlyphRun(glyphTypeface, 0, false, 30, new[] { index },
				new Point(1, 31), new[] { width }, null, null, null, null, null, null);
			var glyphRunDrawing = new GlyphRunDrawing(Brushes.Black, gr);
			// The transparent, zero-width-outlined square fixes the image bounds at 32 by 32,
			// whatever the glyph's own extent.
			var rectangle = new GeometryDrawing(Brushes.Transparent, new Pen(Brushes.Red, 0),
				new RectangleGeometry(new Rect(0, 0, 32, 32)));
			var drawingGroup = new DrawingGroup();
			drawingGroup.Children.Add(rectangle);
			drawingGroup.Children.Add(glyphRunDrawing);
			return new DrawingImage(drawingGroup);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
