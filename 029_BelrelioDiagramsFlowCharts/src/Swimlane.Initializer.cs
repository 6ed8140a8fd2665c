/*
 * Scales a dropped swimlane tenfold, centers it on the drop point and sets its header size to 60.
 */
using Belrelio.Diagrams.FlowCharts; using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(Swimlane))]
	public class SwimlaneInitializer : Initializer<Swimlane>
	{
		public override void Drop(Swimlane element, Vector2D point)
		{
			element.Size *= 10;
			// A 20 by 15 lane becomes 200 by 150; dropped at (500, 400), it gets location (400,
			// 325).
			element.Location = point - element.Size / 2;
			element.HeaderSize = 60;
		}
		
	}
}
