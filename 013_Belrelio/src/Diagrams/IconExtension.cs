/*
 * A XAML markup extension that builds a font-glyph icon when the markup is parsed. ProvideValue
 * calls CreateIcon, which picks size and colour from Small and White. It then looks up Symbol's
 * first character in the embedded icon font and wraps that glyph and a bounding square in a
 * DrawingImage.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace Belrelio.Diagrams
{
	[MarkupExtensionReturnType(typeof(DrawingImage))]
	public class IconExtension : MarkupExtension
	{
		public IconExtension(string symbol)
		{
			Symbol = symbol;
		}
		public string Symbol { get; set; }
		public bool Small { get; set; }
		public bool White { get; set; }


		public DrawingImage CreateIcon()
		{
			// This overwrites the Symbol property itself, so later calls see "{" rather than
			// "Escape".
			if (Symbol == "Escape")
				Symbol = "{";

			var glyphTypeface = new GlyphTypeface(new Uri("pack://application:,,,/Belrelio.Diagrams.UI.Xaml;component/Resources/grapholiteicons.ttf"));

			var iconPosition = new Point(1, 31);
			var iconSize = 32.0;
			var FontSize = 30.0;

			if (Small)
			{
				FontSize = 16;
				iconSize = 16;
				// The glyph origin is its baseline: y=16 puts the baseline at the bottom edge of
				// the 16-unit square, as y=31 does inside the 32-unit square.
				iconPosition = new Point(0, 16);
			}

			var index = glyphTypeface.CharacterToGlyphMap[Symbol[0]];
			var width = glyphTypeface.AdvanceWidths[index] * FontSize;

			// Create the GlyphRun
			var gr = new GlyphRun(glyphTypeface, 0, false, FontSize, new[] { index },
								  iconPosition, new[] { width }, null, null, null, null, null, null);
			var glyphRunDrawing = new GlyphRunDrawing(White? Brushes.White:Brushes.Black, gr);

			var rectangle = new GeometryDrawing(Brushes.Transparent, new Pen(Brushes.Red, 0), new RectangleGeometry(new Rect(0, 0, iconSize, iconSize)));
			var drawingGroup = new DrawingGroup();
			drawingGroup.Children.Add(rectangle);
			drawingGroup.Children.Add(glyphRunDrawing);
			return new DrawingImage(drawingGroup);
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return CreateIcon();
		}
	}
}
