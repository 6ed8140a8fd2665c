/*
 * Sets the starting geometry of a new UmlActivation, whether it is drawn by dragging or dropped at
 * a point.
 */
using Belrelio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(UmlActivation))]
	public class UmlActivationInitialize : Initializer<UmlActivation>
	{
		public override void InitPosition(UmlActivation element, Vector2D startPoint, Vector2D endPoint)
		{
			base.InitPosition(element, startPoint, endPoint);
			element.Center = (startPoint + endPoint) / 2;
			// Height is the drag distance, not its vertical part: dragging from (0,0) to (30,40)
			// gives height 50 centered at (15,20).
			element.Height = (startPoint - endPoint).Length;
		}
		
		public override void Drop(UmlActivation element, Vector2D point)
		{
			base.Drop(element, point);
			element.Center = point;
			// Scales whatever height base.Drop left, so the base call must run first.
			element.Height *= 2.5;
			element.Width = 20;
		}
	}
}
