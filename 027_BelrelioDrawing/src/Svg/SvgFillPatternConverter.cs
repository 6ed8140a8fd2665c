/*
 * Maps a fill to an SVG paint string. Solid fills give rgb without alpha, since alpha is written
 * separately as opacity. Gradient fills give a URL ending in the NumberPatter placeholder, which
 * SvgDrawingContext replaces with a running number.
 */
namespace Belrelio.Drawing.Svg {
	public class SvgFillPatternConverter : IFillPatternVisitor {
		public const string NumberPatter = "#NUMBER";

		private string result;

		public static string ConvertToString(FillPattern fill) {
			SvgFillPatternConverter converter = new SvgFillPatternConverter();
			fill.Visit(converter);
			return converter.result;
		}

		public void Visit(LinearFill fill) {
			result = string.Format("url(#linearGradient{0})", NumberPatter);
		}

		public void Visit(MultiStepLinearFill fill) {
			result = string.Format("url(#linearGradient{0})", NumberPatter);
		}

		public void Visit(RadialFill fill) {
			result = string.Format("url(#radialGradient{0})", NumberPatter);
		}

		public void Visit(SolidFill fill) {
			result = string.Format("rgb({0},{1},{2})", fill.Color.R, fill.Color.G, fill.Color.B);
		}
	}
}
