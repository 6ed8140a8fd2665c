/*
 * Converts a FillPattern to a Silverlight brush. GetBrush uses a new visitor on each call, the
 * fill calls the Visit overload for its own kind, and that overload stores the brush it gets. If
 * Visit is never called, the result is null.
 */
namespace Belrelio.Drawing
{
	using Media = System.Windows.Media;

	public class SilverlightFillPatternVisitor: IFillPatternVisitor
	{
		Media.Brush brush;

		public static Media.Brush GetBrush(FillPattern fill)
		{
			var visitor = new SilverlightFillPatternVisitor();
			fill.Visit(visitor);
			return visitor.brush;
		}

		#region IFillPatternVisitor implementation

		public void Visit(LinearFill fill)
		{
			brush = fill.GetBrush();
		}

		public void Visit(MultiStepLinearFill fill)
		{
			brush = fill.GetBrush();
		}

		public void Visit(RadialFill fill)
		{
			brush = fill.GetBrush();
		}

		public void Visit(SolidFill fill)
		{
			brush = fill.GetBrush();
		}
		#endregion
	}
}
