/*
 * Defines a stored circuit element that draws a small circle using the element's Fill, then calls
 * DrawS at its position with the argument 3.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	[StoredClass("Circuits.ACSource")]
	public class ACSource : CircuitLinearElement
	{
		protected override Vector2D ElementSize => new Vector2D(10, 8);

		protected override void DrawElement(IDrawingContext context, Pen pen)
		{
			DrawSmallCircle(context, pen, Fill);
			DrawS(context, Position, 3, pen);
		}
	}
}
