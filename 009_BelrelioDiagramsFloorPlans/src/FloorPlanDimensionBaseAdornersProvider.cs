/*
 * Builds the handles for dimension elements. It keeps the inherited handles except connection
 * handles, then adds its own connectable handles for the start and end points, each of which may
 * attach to any port other than a FigurePort.
 */
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanDimensionBase))]
  public class FloorPlanDimensionBaseAdornersProvider : AdornersProvider<FloorPlanDimensionBase>
  {
    public override void GetAdorners(FloorPlanDimensionBase element, IList<Adorner> adorners)
    {
      // Inherited handles go into a scratch list first so that every inherited ConnectPointAdorner
      // is dropped before the start and end ones are added.
      var baseAdorners = new List<Adorner>();
      base.GetAdorners(element, baseAdorners);
      foreach (var a in baseAdorners)
      {
        if (!(a is ConnectPointAdorner))
        {
          adorners.Add(a);
        }
      }
      adorners.Add(new ConnectPointAdorner(this.Container, element, element.StartPort, () => element.StartPoint, (Vector2D p) => { element.StartPoint = p; }, null, port => !(port is FigurePort)));
      adorners.Add(new ConnectPointAdorner(this.Container, element, element.EndPort, () => element.EndPoint, (Vector2D p) => { element.EndPoint = p; }, null, port => !(port is FigurePort)));
    }
  }
}
