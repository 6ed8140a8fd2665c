/*
 * Adds one draggable point adorner for a UML association role's middle control point on top of the
 * inherited adorners. The point is read and written through MiddleControlPoint by the two public
 * accessor methods. The adorner call also receives the names StartPoint, EndPoint and Displacement
 * as a single comma-separated string.
 */
using System.Collections.Generic;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Creates adorners for UmlAssociationRole instances.
    /// </summary>
    [AdornersProvider(typeof(UmlAssociationRole))]
    public class UmlAssociationRoleAdornersProvider : AdornersProvider<UmlAssociationRole>
    {
        public override void GetAdorners(UmlAssociationRole element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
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
