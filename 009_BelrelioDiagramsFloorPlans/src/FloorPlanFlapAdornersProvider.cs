/*
 * Gives a flap its inherited handles plus one point handle bound to FlapControlPoint, read and
 * written through the two accessor methods below.
 */
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanFlap))]
  public class FloorPlanFlapAdornersProvider : AdornersProvider<FloorPlanFlap>
  {
    public override void GetAdorners(FloorPlanFlap element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      // The accessors are passed as method groups, with a property list of Center, Width, Rotation
      // and Clearance.
      this.AddAdornerPoint(adorners, element, this.GetFlapControlPoint, this.SetFlapControlPoint, "Center,Width,Rotation,Clearance");
    }

    public Vector2D GetFlapControlPoint(FloorPlanFlap element)
    {
      return element.FlapControlPoint;
    }

    public void SetFlapControlPoint(FloorPlanFlap element, Vector2D value)
    {
      element.FlapControlPoint = value;
    }
  }
}
