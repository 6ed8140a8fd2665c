/*
 * Adds one draggable point to the inherited handles of a bypass, mapped straight onto its
 * BypassControlPoint property through the getter and setter below.
 */
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanBypass))]
  public class FloorPlanBypassAdornersProvider : AdornersProvider<FloorPlanBypass>
  {
    public override void GetAdorners(FloorPlanBypass element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      // The property list Center, Width, Rotation and Clearance goes along with the accessors; the
      // handle position itself comes only from BypassControlPoint.
      this.AddAdornerPoint(adorners, element, this.GetBypassControlPoint, this.SetBypassControlPoint, "Center,Width,Rotation,Clearance");
    }

    public Vector2D GetBypassControlPoint(FloorPlanBypass element)
    {
      return element.BypassControlPoint;
    }

    public void SetBypassControlPoint(FloorPlanBypass element, Vector2D value)
    {
      element.BypassControlPoint = value;
    }
  }
}
