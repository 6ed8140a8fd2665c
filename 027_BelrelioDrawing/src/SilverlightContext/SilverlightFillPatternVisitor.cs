/*
 * Turns a FillPattern into a Silverlight Brush: GetBrush hands a fresh visitor to the fill, and
 * whichever Visit overload runs stores that fill's own GetBrush result, which GetBrush then
 * returns.
 */
#region Using Directives

using System.Windows.Media;
#endregion

namespace Belrelio.Drawing.SilverlightContext {
	public class SilverlightFillPatternVisitor : IFillPatternVisitor {
		private Brush brush;

		public static Brush GetBrush(FillPattern fill) {
			SilverlightFillPatternVisitor visitor = new SilverlightFillPatternVisitor();
			fill.Visit(visitor);
			return visitor.brush;
		}

		public void Visit(LinearFill fill) {
			brush = fill.GetBrush();
		}

		public void Visit(MultiStepLinearFill fill) {
			brush = fill.GetBrush();
		}

		public void Visit(RadialFill fill) {
			brush = fill.GetBrush();
		}

		public void Visit(SolidFill fill) {
			brush = fill.GetBrush();
		}
	}
}
