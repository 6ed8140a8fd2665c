/*
 * Defines a stored circuit element drawn as a vertical stroke with two diagonal strokes meeting it
 * at (0,-1). It has one extra connection port at the stroke's lower end.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	[StoredClass("Circuits.Aerial")]
	public class Aerial : CircuitElementBase
	{
		protected const string inPortName = "in";

		protected override void RegisterPorts()
		{
			// The base ports are registered first, so the "in" port is added after them.
			base.RegisterPorts();
			// The port sits at local (0,4), the bottom end of the stroke drawn from (0,4) to
			// (0,-4), and its angle is 90.
			RegisterPort(inPortName, new Vector2D(0, 4), 90);
		}

		protected override Vector2D ElementSize => new Vector2D(8, 8);

		protected override void DrawElement(IDrawingContext context, Pen pen)
		{
			context.DrawLine(P(0, 4), P(0, -4), pen);
			context.DrawLine(P(0, -1), P(3, -4), pen);
			context.DrawLine(P(0, -1), P(-3, -4), pen);
		}
	}
}
