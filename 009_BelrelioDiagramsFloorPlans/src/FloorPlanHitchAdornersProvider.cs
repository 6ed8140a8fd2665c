/*
 * Builds a hitch's handles by adding them one by one: delete, smart tag, move-clone, link, left
 * and right resize, a centre connection handle that accepts only line ports, a hooked rotate
 * handle and a thickness handle. The thickness handle sits beside the right end of the centre line
 * and is hidden while the hitch is hooked.
 */
using System;
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanHitch))]
  public class FloorPlanHitchAdornersProvider : AdornersProvider<FloorPlanHitch>
  {
    public override void GetAdorners(FloorPlanHitch element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      adorners.Add(new DeleteAdorner(this.Container, element));
      adorners.Add(new SmartTagAdorner(this.Container, element));
      adorners.Add(new MoveCloneAdorner(this.Container, element));
      adorners.Add(new LinkAdorner(this.Container, element));
      adorners.Add(new ResizeAdorner(this.Container, element, ResizePoint.CenterLeft));
      adorners.Add(new ResizeAdorner(this.Container, element, ResizePoint.CenterRight));
      adorners.Add(new ConnectPointAdorner(this.Container, element, element.CenterPort,
        () => element.Center, (Vector2D p) => { element.Center = p; }, null, port => port is LinePort));
      adorners.Add(new FloorPlanHitchHookedRotateAdorner(this.Container, element));
      var ta = new DelegatePointAdorner(this.Container, element,
        () => this.GetThicknessControlPoint(element), (Vector2D p) => this.SetThicknessControlPoint(element, p));
      // As a function, this reflects IsHooked at the time it is called rather than at the time the
      // handles were built.
      ta.IsVisibleFunc = () => !element.IsHooked;
      adorners.Add(ta);
    }

    public Vector2D GetThicknessControlPoint(FloorPlanHitch element)
    {
      Vector2D a = element.LeftCenterPoint;
      Vector2D b = element.RightCenterPoint;
      Vector2D dir = (b - a);
      // Turning the left-to-right direction a quarter turn and rescaling it to half the thickness
      // moves the handle off the centre line; with a=(0,0), b=(10,0) and Thickness 4, the handle
      // lies 2 units from the line at b.
      dir = dir.Rotate(Math.PI / 2);
      return b + dir.GetReScaleVector(element.Thickness / 2.0);
    }

    public void SetThicknessControlPoint(FloorPlanHitch element, Vector2D value)
    {
      // This is the inverse of the getter: the point's distance to the centre line is half the
      // thickness, so a point 3 units off the line gives Thickness 6.
      element.Thickness = 2 * GeometryUtilities.GetDistanceToLine(value, element.LeftCenterPoint, element.RightCenterPoint);
    }
  }
}
