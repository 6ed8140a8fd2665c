/*
 * Adds one draggable handle on top of the base adorners. It reads and writes the association
 * role's MiddleControlPoint through the getter and setter below.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(UmlAssociationRole))]
	public class UmlAssociationRoleAdornersProvider : AdornersProvider<UmlAssociationRole>
	{
		public override void GetAdorners(UmlAssociationRole element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			
			// The property list names what the handle depends on; changes to the ends or the
			// displacement refresh its position.
			this.AddAdornerPoint(adorners, element, GetMiddleControlPoint, SetMiddleControlPoint, "StartPoint,EndPoint,Displacement");
		}

		public Vector2D GetMiddleControlPoint(UmlAssociationRole element)
		{
			return element.MiddleControlPoint;
		}

		public void SetMiddleControlPoint(UmlAssociationRole element, Vector2D value)
		{
			element.MiddleControlPoint = value;
		}
	}
}
