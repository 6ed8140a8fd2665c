/*
 * Gives an ordinate dimension its inherited handles plus one point handle tied to CalloutPoint,
 * read by GetControlPoint and written by SetControlPoint.
 */
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanOrdinateDimension))]
  public class FloorPlanOrdinateDimensionAdornersProvider : AdornersProvider<FloorPlanOrdinateDimension>
  {
    public override void GetAdorners(FloorPlanOrdinateDimension element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      // Unlike the angle and radius dimensions, this callout handle goes through AddAdornerPoint
      // rather than a ConnectPointAdorner.
      this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "StartPoint,EndPoint,CalloutSize");
    }

    public Vector2D GetControlPoint(FloorPlanOrdinateDimension element)
    {
      return element.CalloutPoint;
    }

    public void SetControlPoint(FloorPlanOrdinateDimension element, Vector2D value)
    {
      element.CalloutPoint = value;
    }
  }
}
