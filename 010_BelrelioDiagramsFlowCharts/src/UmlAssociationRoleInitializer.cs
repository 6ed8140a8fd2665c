/*
 * Positions a new association role. Dragging uses the two drag points as its ends. Dropping makes
 * a vertical 120-unit span centered on the drop point with displacement 40.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Diagrams.FlowCharts
{
	[Initializer(typeof(UmlAssociationRole))]
	public class UmlAssociationRoleInitializer : Initializer<UmlAssociationRole>
	{
		public override void InitPosition(UmlAssociationRole element, Vector2D startPoint, Vector2D endPoint)
		{
			base.InitPosition(element, startPoint, endPoint);
			element.StartPoint = startPoint;
			element.EndPoint = endPoint;
		}
		
		public override void Drop(UmlAssociationRole element, Vector2D point)
		{
			base.Drop(element, point);
			// Dropping at (100,100) gives start (100,40) and end (100,160).
			element.StartPoint = point - new Vector2D(0, 60);
			element.EndPoint = point + new Vector2D(0, 60);
			element.Displacement = 40;
		}
	}
}
