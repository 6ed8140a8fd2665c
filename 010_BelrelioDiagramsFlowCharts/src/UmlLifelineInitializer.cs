/*
 * Initializes lifelines. It gives them the "Connection" style, uses the drag points as ends when
 * drawn, and on drop creates a vertical 120-unit span centered on the point with reset control
 * points.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(UmlLifeline))]
	public class UmlLifelineInitializer : Initializer<UmlLifeline>
	{
		public override void InitProperties(UmlLifeline element)
		{
			base.InitProperties(element);
			element.StyleName = "Connection";
		}
		
		public override void InitPosition(UmlLifeline element, Vector2D startPoint, Vector2D endPoint)
		{
			base.InitPosition(element, startPoint, endPoint);
			element.StartPoint = startPoint;
			element.EndPoint = endPoint;
		}
		
		public override void Drop(UmlLifeline element, Vector2D point)
		{
			base.Drop(element, point);
			element.StartPoint = point - new Vector2D(0, 60);
			element.EndPoint = point + new Vector2D(0, 60);
			// Called after both ends are placed, so the reset works from the final ends.
			element.ResetControlPoints();
		}
	}
}
