/*
 * Supplies the handles for an angle dimension: the inherited ones, a connectable callout point
 * that may attach to any port that is not a FigurePort, and a free point that reads and writes the
 * text position.
 */
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanAngleDimension))]
  public class FloorPlanAngleDimensionAdornersProvider : AdornersProvider<FloorPlanAngleDimension>
  {
    public override void GetAdorners(FloorPlanAngleDimension element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      // The lambdas read and write CalloutPoint directly, and the last filter keeps figure ports
      // out of the connection candidates.
      adorners.Add(new ConnectPointAdorner(this.Container, element, element.CalloutPort,
        () => element.CalloutPoint, (Vector2D p) => { element.CalloutPoint = p; }, null, port => !(port is FigurePort)));
      this.AddAdornerPoint(adorners, element, this.GetTextControlPoint, this.SetTextControlPoint, "StartPoint,EndPoint,Angle,CalloutSize");
    }

    public Vector2D GetTextControlPoint(FloorPlanAngleDimension element)
    {
      return element.TextPosition;
    }

    public void SetTextControlPoint(FloorPlanAngleDimension element, Vector2D value)
    {
      element.TextPosition = value;
    }
  }
}
