/*
 * Describes a stroke as a fill, a width and a dash pattern, fixed at construction, with shared
 * transparent and black defaults.
 */
namespace Belrelio.Drawing
{
	public class Pen
	{
		/// <summary>
		/// Zero width with a transparent fill draws no visible stroke; the default black pen is
		/// solid and one unit wide.
		/// </summary>
		public static readonly Pen Transparent = new Pen(FillPattern.Transparent, 0, LinePattern.Solid);
		public static readonly Pen DefaultBlackPen = new Pen(FillPattern.Black, 1, LinePattern.Solid);

		public Pen(FillPattern stroke, double strokeWidth, LinePattern strokePattern)
		{
			Stroke = stroke;
			StrokeWidth = strokeWidth;
			StrokePattern = strokePattern;
		}

		public FillPattern Stroke { get; private set; }
		public double StrokeWidth { get; private set; }
		public LinePattern StrokePattern { get; private set; }
	}
}
