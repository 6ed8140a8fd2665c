/*
 * Positions a new transition. Dragging uses the drag points as its ends, and dropping makes a
 * vertical 120-unit span centered on the drop point.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(UmlTransition))]
	public class UmlTransitionInitializer : Initializer<UmlTransition>
	{
		public override void InitPosition(UmlTransition element, Vector2D startPoint, Vector2D endPoint)
		{
			base.InitPosition(element, startPoint, endPoint);
			element.StartPoint = startPoint;
			element.EndPoint = endPoint;
		}

		public override void Drop(UmlTransition element, Vector2D point)
		{
			base.Drop(element, point);
			// Dropping at (50,200) gives start (50,140) and end (50,260).
			element.StartPoint = point - new Vector2D(0, 60);
			element.EndPoint = point + new Vector2D(0, 60);
		}
	}
}
