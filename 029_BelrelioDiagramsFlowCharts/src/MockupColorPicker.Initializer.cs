/*
 * After the default drop handling, the color picker's size is replaced with a fixed 40 by 40.
 */
using Belrelio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(MockupColorPicker))]
	public class MockupColorPickerInitializer : Initializer<MockupColorPicker>
	{		
		public override void Drop(MockupColorPicker element, Vector2D point)
		{
			base.Drop(element, point);
			
			element.Size = new Vector2D(40, 40);
		}
		
	}
}
