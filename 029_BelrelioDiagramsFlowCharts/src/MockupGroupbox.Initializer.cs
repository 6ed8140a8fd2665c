/*
 * After the default drop handling, the group box's size is replaced with a fixed 250 by 300.
 */
using Belrelio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(MockupGroupbox))]
	public class MockupGroupboxInitializer : Initializer<MockupGroupbox>
	{		
		public override void Drop(MockupGroupbox element, Vector2D point)
		{
			base.Drop(element, point);
			
			element.Size = new Vector2D(250, 300);
		}
		
	}
}
