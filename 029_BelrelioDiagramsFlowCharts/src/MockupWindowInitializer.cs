/*
 * After the base drop handling, sets every dropped MockupWindow to a fixed 300 by 300, replacing
 * whatever size it had.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(MockupWindow))]
	public class MockupWindowInitializer : Initializer<MockupWindow>
	{
		public override void Drop(MockupWindow element, Vector2D point)
		{
			base.Drop(element, point);
			element.Size = new Vector2D(300, 300);
		}
	}
}
