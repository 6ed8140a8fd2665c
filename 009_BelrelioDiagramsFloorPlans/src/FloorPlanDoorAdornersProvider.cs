/*
 * Gives a door of any kind its inherited handles plus one point handle bound to DoorControlPoint,
 * read and written through the two accessor methods below.
 */
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanDoorBase))]
  public class FloorPlanDoorAdornersProvider : AdornersProvider<FloorPlanDoorBase>
  {
    public override void GetAdorners(FloorPlanDoorBase element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      // The accessors are passed as method groups, with a property list of Center, Rotation, Angle
      // and Width.
      this.AddAdornerPoint(adorners, element, this.GetDoorControlPoint, this.SetDoorControlPoint, "Center,Rotation,Angle,Width");
    }

    public Vector2D GetDoorControlPoint(FloorPlanDoorBase element)
    {
      return element.DoorControlPoint;
    }

    public void SetDoorControlPoint(FloorPlanDoorBase element, Vector2D value)
    {
      element.DoorControlPoint = value;
    }
  }
}
