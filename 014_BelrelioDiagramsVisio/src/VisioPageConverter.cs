/*
 * Converts one Visio page's measurements into drawing units and maps Visio line and fill pattern
 * numbers to drawing patterns. The constructor fixes one scale factor from the paper height and
 * the Visio page height. Every vector, scalar, stroke width and font size is multiplied by that
 * factor, and ConvertLocation also flips Y against the paper height. VisioGeometryBuilder scales
 * through ConvertVector on the IVisioConverter it is given, so with this class its geometry uses
 * the same factor.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
	public class VisioPageConverter : IVisioConverter
	{
		/// <summary>
		/// Indexed by Visio line pattern number in ConvertLinePattern; 0 and 1 are built
		/// identically.
		/// </summary>
		public static readonly LinePattern VisioLinePattern0 = new LinePattern(null);
		public static readonly LinePattern VisioLinePattern1 = new LinePattern(null);
		public static readonly LinePattern VisioLinePattern2 = new LinePattern(10, 5);
		public static readonly LinePattern VisioLinePattern3 = new LinePattern(2, 5);

		public static readonly LinePattern VisioLinePattern4 = new LinePattern(10, 5, 2, 5);
		public static readonly LinePattern VisioLinePattern5 = new LinePattern(10, 5, 2, 5, 2, 5);
		public static readonly LinePattern VisioLinePattern6 = new LinePattern(10, 5, 10, 5, 2, 5);
		public static readonly LinePattern VisioLinePattern7 = new LinePattern(25, 5, 10, 5);
		public static readonly LinePattern VisioLinePattern8 = new LinePattern(25, 5, 10, 5, 10, 5);

		public static readonly LinePattern VisioLinePattern9 = new LinePattern(5, 3);
		public static readonly LinePattern VisioLinePattern10 = new LinePattern(2, 3);

		public static readonly LinePattern VisioLinePattern11 = new LinePattern(5, 2, 2, 2);
		public static readonly LinePattern VisioLinePattern12 = new LinePattern(5, 2, 2, 2, 2, 2);
		public static readonly LinePattern VisioLinePattern13 = new LinePattern(5, 2, 5, 2, 2, 2);

		public static readonly LinePattern VisioLinePattern14 = new LinePattern(12, 3, 5, 3);
		public static readonly LinePattern VisioLinePattern15 = new LinePattern(12, 3, 5, 3, 5, 3);

		public static readonly LinePattern VisioLinePattern16 = new LinePattern(20, 10);
		public static readonly LinePattern VisioLinePattern17 = new LinePattern(2, 10);

		public static readonly LinePattern VisioLinePattern18 = new LinePattern(20, 10, 2, 10);
		public static readonly LinePattern VisioLinePattern19 = new LinePattern(20, 10, 2, 10, 2, 10);
		public static readonly LinePattern VisioLinePattern20 = new LinePattern(20, 10, 20, 10, 2, 10);

		public static readonly LinePattern VisioLinePattern21 = new LinePattern(50, 10, 20, 10);
		public static readonly LinePattern VisioLinePattern22 = new LinePattern(50, 10, 20, 10, 20, 10);

		public static readonly LinePattern VisioLinePattern23 = new LinePattern(3, 3);

		private readonly VisioDocument document;
		private readonly double scale;
		private readonly double height;

		public VisioPageConverter(VisioDocument document, Page page, VisioPage visioPage)
		{
			this.document = document;
			var paperSize = page.PaperSize;
			height = MeasureUnit.ConvertTo(paperSize.Unit, MeasureUnit.DefaultUnit, paperSize.Height);
			// E.g. paper height 800 and Visio page height 10 give scale 80; only heights set the
			// scale, so widths follow the Visio page proportions.
			scale = height / VisioUtils.GetPageSize(visioPage).Y;
		}

		public void ApplyActualPaperSizeToPage(Page page, VisioPage visioPage)
		{
			var paperSize = page.PaperSize;
			var unit = paperSize.Unit;
			var name = paperSize.Name;
			var visioPageSize = VisioUtils.GetPageSize(visioPage);
			// With the constructor's pages the height comes back unchanged and only the width
			// adapts; e.g. a Visio page 8 by 10 at scale 80 gives 640 by 800 before unit
			// conversion.
			var visioPageSizeAbsolute = ConvertVector(visioPageSize);
			var width = MeasureUnit.ConvertTo(MeasureUnit.DefaultUnit, unit, visioPageSizeAbsolute.X);
			var height = MeasureUnit.ConvertTo(MeasureUnit.DefaultUnit, unit, visioPageSizeAbsolute.Y);
			// PaperSize takes the height first.
			page.PaperSize = new PaperSize(height, width, name, unit);
		}

		public Vector2D ConvertLocation(Vector2D location, Vector2D size)
		{
			// Treats location as the lower-left corner in Y-up Visio space and returns the
			// upper-left corner measured down; e.g. height 800, scale 80, location (1,2), size
			// (3,1) give (80, 560).
			return new Vector2D(location.X * scale, height - location.Y * scale - size.Y * scale);
		}

		public Vector2D ConvertVector(Vector2D vector)
		{
			return vector * scale;
		}

		public double ConvertScalar(double scalar)
		{
			return scalar * scale;
		}

		public double ConverStrokeWidth(double strokeWidth)
		{
			// Widths under 1e-9 mean no stroke; others are scaled and raised to at least 1, e.g.
			// 0.01 at scale 80 gives 0.8, returned as 1.
			if (strokeWidth < 1e-9)
			{
				return 0;
			}
			return Math.Max(1, strokeWidth * scale);
		}

		public double ConverFontSize(double fontSize)
		{
			return fontSize * scale;
		}

		public LinePattern ConvertLinePattern(int linePatternNumber)
		{
			// Rebuilt on each call; the position in the array is the pattern number.
			var pats = new[]
			{
				VisioLinePattern0, VisioLinePattern1, VisioLinePattern2, VisioLinePattern3, VisioLinePattern4,
				VisioLinePattern5, VisioLinePattern6, VisioLinePattern7, VisioLinePattern8, VisioLinePattern9,
				VisioLinePattern10, VisioLinePattern11, VisioLinePattern12, VisioLinePattern13, VisioLinePattern14,
				VisioLinePattern15, VisioLinePattern16, VisioLinePattern17, VisioLinePattern18, VisioLinePattern19,
				VisioLinePattern20, VisioLinePattern21, VisioLinePattern22, VisioLinePattern23
			};
			// Numbers outside 0–23 give a solid line rather than an out-of-range index.
			if (linePatternNumber < 0 || linePatternNumber > 23)
			{
				return LinePattern.Solid;
			}
			return pats[linePatternNumber];
		}

		public FillPattern GetFill(VisioShape shape)
		{
			var defaultColor = ColorUtils.GetColorFromName("5B9BD5");
			// A shape without a fill pattern value gets null, not a default fill.
			if (shape.FillPattern.HasValue)
			{
				switch (shape.FillPattern.Value)
				{
					case 0:
						return FillPattern.Transparent;
					case 1:
						// Pattern 1 and every unlisted value, including 2–24, give this solid
						// fill.
						return VisioUtils.GetSolidFill(document, shape.Fill, shape.FillForegndTrans, defaultColor);
					case 25:
						// Patterns 25–34 are linear fills from FillForegnd to FillBkgnd that
						// differ in angle, flag and stops; 26 and 29 use three stops with the flag
						// set, and 31–34 stop at 0.7.
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 0, false, new[] { 0d, 1d });
					case 26:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 0, true, new[] { 0d, 0.5, 1d });
					case 27:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 180, false, new[] { 0d, 1d });
					case 28:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 90, false, new[] { 0d, 1d });
					case 29:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 90, true, new[] { 0d, 0.5, 1d });
					case 30:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 270, false, new[] { 0d, 1d });
					case 31:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 45, false, new[] { 0d, 0.7 });
					case 32:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 135, false, new[] { 0d, 0.7 });
					case 33:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 315, false, new[] { 0d, 0.7 });
					case 34:
						return VisioUtils.GetLinearFill(document, shape.FillForegnd, shape.FillBkgnd, 225, false, new[] { 0d, 0.7 });
					case 35:
						// Patterns 35–40 are radial; 35 and 40 pass identical arguments, point
						// (0.5,0.5) with 0.5, while 36–39 use a corner point with 1.
						return VisioUtils.GetRadialFill(document, shape.FillForegnd, shape.FillBkgnd, new Vector2D(0.5, 0.5), 0.5);
					case 36:
						return VisioUtils.GetRadialFill(document, shape.FillForegnd, shape.FillBkgnd, new Vector2D(0, 0), 1);
					case 37:
						return VisioUtils.GetRadialFill(document, shape.FillForegnd, shape.FillBkgnd, new Vector2D(1, 0), 1);
					case 38:
						return VisioUtils.GetRadialFill(document, shape.FillForegnd, shape.FillBkgnd, new Vector2D(0, 1), 1);
					case 39:
						return VisioUtils.GetRadialFill(document, shape.FillForegnd, shape.FillBkgnd, new Vector2D(1, 1), 1);
					case 40:
						return VisioUtils.GetRadialFill(document, shape.FillForegnd, shape.FillBkgnd, new Vector2D(0.5, 0.5), 0.5);
					default:
						return VisioUtils.GetSolidFill(document, shape.Fill, shape.FillForegndTrans, defaultColor);
				}
			}
			return null;
		}
	}
}
