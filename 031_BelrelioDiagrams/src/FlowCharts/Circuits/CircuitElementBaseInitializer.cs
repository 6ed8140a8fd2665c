/*
 * Places a dropped circuit element at the drop point and puts its label 20 units right and 20
 * units down from it.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	[Initializer(typeof(CircuitElementBase))]
	public class CircuitElementBaseInitializer : Initializer<CircuitElementBase>
	{
		public override void Drop(CircuitElementBase element, Vector2D point)
		{
			element.Position = point;
			element.TextDisplacement = new Vector2D(20.0, 20.0);
		}
	}
}
