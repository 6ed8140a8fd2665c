/*
 * Adds to a radius dimension's inherited handles a connection handle for its callout point, bound
 * to CalloutPort, that may attach to any port except a FigurePort.
 */
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanRadiusDimension))]
  public class FloorPlanRadiusDimensionAdornersProvider : AdornersProvider<FloorPlanRadiusDimension>
  {
    public override void GetAdorners(FloorPlanRadiusDimension element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);

      // This is the same callout handle as the angle dimension's, with the same port filter.
      adorners.Add(new ConnectPointAdorner(this.Container, element, element.CalloutPort,
        () => element.CalloutPoint, (Vector2D p) => { element.CalloutPoint = p; }, null, port => !(port is FigurePort)));
    }
  }
}
