/*
 * A XAML markup extension that builds a glyph icon from the bundled icon font, like IconConverter
 * but with configurable size, margin and colour, plus a fixed 16-unit Small mode.
 */
using System;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows;

namespace Belrelio
{
	[MarkupExtensionReturnType(typeof(DrawingImage))]
	public class IconExtension : MarkupExtension
	{
		public int Size
		{
			get;
			set;
		} = 32;

		public int Margin
		{
			get;
			set;
		} = 1;

		public System.Windows.Media.Color Color
		{
			get;
			set;
		} = System.Windows.Media.Colors.Black;

		public IconExtension(string symbol)
		{
			Symbol = symbol;
		}

		public string Symbol
		{
			get;
			set;
		}

		public bool Small
		{
			get;
			set;
		}

		public DrawingImage CreateIcon()
		{
			// Symbol itself is overwritten, so later calls see the brace.
			if (Symbol == "Escape")
			{
				Symbol = "{";
			}

			var typeface = new GlyphTypeface(new Uri("pack://application:,,,/Belrelio.Core.Xaml;component/Resources/grapholiteicons.ttf"));
			double pointSize = Size;
			// Example: Size 32 and Margin 1 give a 30-unit glyph on baseline (1, 31) inside a
			// 32-unit square, the layout IconConverter uses.
			var iconSize = Size - Margin * 2;
			var point = new Point(Margin, Size - Margin);
			// Small ignores Size and Margin: a 16-unit glyph on baseline (0, 16) in a 16-unit
			// square.
			if (Small)
			{
				iconSize = 16;
				pointSize = 16;
				point = new Point(0, 16);
			}
			// A null or empty Symbol, or a character missing from the font, throws here.
			var glyphIndex = typeface.CharacterToGlyphMap[Symbol[0]];
			var advanceWidth = typeface.AdvanceWidths[glyphIndex] * iconSize;

			var glyphRun = new GlyphRun(typeface, 0, false, iconSize, new ushort[] { glyphIndex }, point, new double[] { advanceWidth }, null, null, null, null, null, null);
			var drawing = new GlyphRunDrawing(new SolidColorBrush(Color), glyphRun);


			var background = new GeometryDrawing(Brushes.Transparent, new Pen(Brushes.Red, 0),
				new RectangleGeometry(new Rect(0, 0, pointSize, pointSize)));
			var drawingGroup = new DrawingGroup
			{
				Children = { background, drawing }
			};
			return new DrawingImage(drawingGroup);
		}

		/// <summary>
		/// Each use constructs a new typeface and image.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return CreateIcon();
		}
	}
}
