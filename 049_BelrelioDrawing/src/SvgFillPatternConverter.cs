using System;


namespace Belrelio.Drawing
{
	/// <summary>
	/// Converter class for svg fill.
	/// </summary>
	internal class SvgFillPatternConverter : IFillPatternVisitor
	{
		/// <summary>
		/// SvgDrawingContext swaps this for the gradient id; SvgFillPatternWriter writes the same
		/// prefix plus id.
		/// </summary>
		public const string NumberPatter = "#NUMBER";

		public static string ConvertToString(FillPattern fill)
		{
			var converter = new SvgFillPatternConverter();
			fill.Visit(converter);
			return converter.result;
		}

		private string result; // the result of Visit pattern

		public void Visit(LinearFill fill)
		{
			result = string.Format("url(#linearGradient{0})", NumberPatter); // linear need number
		}

		public void Visit(MultiStepLinearFill fill)
		{
			result = string.Format("url(#linearGradient{0})", NumberPatter);
		}

		public void Visit(RadialFill fill)
		{
			result = string.Format("url(#radialGradient{0})", NumberPatter);
		}

		public void Visit(SolidFill fill)
		{
			result = string.Format("rgb({0},{1},{2})", fill.Color.R, fill.Color.G, fill.Color.B);
		}

		/// <summary>
		/// Bitmap and hatch fills have no gradient here; they are painted with their replace color.
		/// </summary>
		public void Visit(BitmapFill fill)
		{
			var color = fill.GetReplaceColor();
			result = string.Format("rgb({0},{1},{2})", color.R, color.G, color.B);
		}

		public void Visit(HatchFill fill)
		{
			var color = fill.GetReplaceColor();
			result = string.Format("rgb({0},{1},{2})", color.R, color.G, color.B);
		}
	}
}
