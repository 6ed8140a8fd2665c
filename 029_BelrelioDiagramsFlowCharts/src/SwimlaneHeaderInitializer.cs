/*
 * On drop, without calling base Drop, scales a SwimlaneHeader tenfold and centres it on the point.
 * A size of 20 by 10 becomes 200 by 100, placed at the point minus (100, 50).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(SwimlaneHeader))]
	public class SwimlaneHeaderInitializer : Initializer<SwimlaneHeader>
	{
		public override void Drop(SwimlaneHeader element, Vector2D point)
		{
			element.Size *= 10;
			element.Location = point - element.Size/2;
		}
	}
}
