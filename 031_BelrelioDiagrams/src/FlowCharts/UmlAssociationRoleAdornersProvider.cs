/*
 * Adds one draggable point to the base handles of a UmlAssociationRole, bound through the getter
 * and setter below to its MiddleControlPoint. The handle's refresh list names StartPoint, EndPoint
 * and Displacement.
 */
using System.Collections.Generic;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
  [AdornersProvider(typeof(UmlAssociationRole))]
  public class UmlAssociationRoleAdornersProvider : AdornersProvider<UmlAssociationRole>
  {
    public override void GetAdorners(
      UmlAssociationRole element,
      IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);

      this.AddAdornerPoint(adorners, element,
        this.GetMiddleControlPoint,
        this.SetMiddleControlPoint,
        "StartPoint,EndPoint,Displacement");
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
