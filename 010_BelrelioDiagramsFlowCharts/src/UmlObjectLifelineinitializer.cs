/*
 * On drop, sets the lifeline length to 200 after base.Drop has run.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(UmlObjectLifeline))]
	public class UmlObjectLifelineInitializer : Initializer<UmlObjectLifeline>
	{
		public override void Drop(UmlObjectLifeline element, Vector2D point)
		{
			base.Drop(element, point);
			element.AbsoluteLineLength = 200;
		}
	}
}
