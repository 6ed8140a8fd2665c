/*
 * Defines a stored two-terminal circuit element drawn as two leads and two plates of unequal
 * height. A short stroke is drawn to the left and a small cross to the right, all in local
 * coordinates.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	[StoredClass("Circuits.Battery")]
	public class Battery : CircuitLinearElement
	{
		protected override Vector2D ElementSize => new Vector2D(10, 12);

		protected override void DrawElement(IDrawingContext context, Pen pen)
		{
			// The left lead runs from x=-5 to the short plate at x=-0.75, which spans y from -2.5
			// to 2.5.
			context.DrawLine(P(-5, 0), P(-0.75, 0), pen);
			context.DrawLine(P(-0.75, -2.5), P(-0.75, 2.5), pen);
			// The right plate at x=0.75 is taller, spanning y from -4 to 4.
			context.DrawLine(P(0.75, -4), P(0.75, 4), pen);
			context.DrawLine(P(+5, 0), P(0.75, 0), pen);
			// The stroke at y=-3 is drawn above the left lead, and the next two lines form a cross
			// centred on (3,-3) above the right lead.
			context.DrawLine(P(-4, -3), P(-2, -3), pen);
			context.DrawLine(P(+3, -4), P(3, -2), pen);
			context.DrawLine(P(+4, -3), P(2, -3), pen);
		}
	}
}
