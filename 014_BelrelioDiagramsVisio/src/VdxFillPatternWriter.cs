using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio {
	/// <summary>
	/// Writes a fill as the colour, pattern and transparency cells of a VDX section. A null cell
	/// name skips that cell. Linear gradients become patterns 25, 27, 28 or 30 (the direction
	/// nearest to the fill's), radial ones pattern 35, with the first and last stop as the
	/// foreground and background colours; hatch and bitmap fills become their replace colour.
	/// </summary>
	public class VdxFillPatternWriter : IFillPatternVisitor {
		private VdxWriter writer;
		private string colorName;
		private string patternName;
		private string transName;
		private double opacity;

		public static void Write(VdxWriter writer, string colorName, string patternName, string transName, FillPattern fill, double opacity) {
			var fillWriter = new VdxFillPatternWriter {
				writer = writer,
				colorName = colorName,
				patternName = patternName,
				transName = transName,
				opacity = opacity
			};
			(fill ?? FillPattern.Transparent).Visit(fillWriter);
		}

		private static string FormatColor(Color color) {
			return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
		}

		private double GetTransparency(Color color) {
			return 1 - MathUtilities.Clamp(color.A / 255.0 * opacity, 0, 1);
		}

		private void WriteSolid(Color color) {
			double transparency = GetTransparency(color);
			if (colorName != null) {
				writer.WriteElement(colorName, FormatColor(color));
			}
			if (patternName != null) {
				// Pattern 0 is no fill, 1 a solid foreground.
				writer.WriteElement(patternName, transparency >= 1 ? 0 : 1);
			}
			if (transName != null) {
				writer.WriteElement(transName, transparency);
			}
		}

		/// <summary>
		/// Without a pattern cell a gradient can only be written as one colour.
		/// </summary>
		private void WriteGradient(Color foreground, Color background, int pattern) {
			if (patternName == null) {
				WriteSolid(foreground);
				return;
			}
			if (colorName != null) {
				writer.WriteElement(colorName, FormatColor(foreground));
				writer.WriteElement(colorName.Replace("Foregnd", "Bkgnd"), FormatColor(background));
			}
			writer.WriteElement(patternName, pattern);
			if (transName != null) {
				writer.WriteElement(transName, GetTransparency(foreground));
			}
		}

		/// <summary>
		/// Direction in drawing coordinates (Y down): right 25, down 28, left 27, up 30.
		/// </summary>
		private static int GetLinearPattern(Vector2D start, Vector2D end) {
			var direction = end - start;
			int quadrant = (int)Math.Round(GeometryUtilities.ConvertToDegrees(Math.Atan2(direction.Y, direction.X)) / 90);
			switch ((quadrant % 4 + 4) % 4) {
				case 1:
					return 28;
				case 2:
					return 27;
				case 3:
					return 30;
				default:
					return 25;
			}
		}

		public void Visit(LinearFill fill) {
			WriteGradient(fill.StartColor, fill.EndColor, GetLinearPattern(fill.GetStartGradientPoint(), fill.GetEndGradientPoint()));
		}

		public void Visit(MultiStepLinearFill fill) {
			if (fill.Stops.Count == 0) {
				WriteSolid(fill.GetReplaceColor());
				return;
			}
			WriteGradient(fill.Stops[0].Color, fill.Stops[fill.Stops.Count - 1].Color, GetLinearPattern(fill.StartPoint, fill.EndPoint));
		}

		public void Visit(RadialFill fill) {
			if (fill.Stops.Count == 0) {
				WriteSolid(fill.GetReplaceColor());
				return;
			}
			WriteGradient(fill.Stops[0].Color, fill.Stops[fill.Stops.Count - 1].Color, 35);
		}

		public void Visit(SolidFill fill) {
			WriteSolid(fill.Color);
		}

		public void Visit(HatchFill hatchFill) {
			WriteSolid(hatchFill.GetReplaceColor());
		}

		public void Visit(BitmapFill fill) {
			WriteSolid(fill.GetReplaceColor());
		}
	}
}
