/*
 * Adds to the base handles a connect handle that moves a radius dimension's callout point and can
 * attach it to any port that is not a FigurePort.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanRadiusDimension))]
    public class FloorPlanRadiusDimensionAdornersProvider : AdornersProvider<FloorPlanRadiusDimension>
    {
        public override void GetAdorners(FloorPlanRadiusDimension element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The handle reads and assigns CalloutPoint directly.
            adorners.Add(new ConnectPointAdorner(Container, element, element.CalloutPort, () => element.CalloutPoint, p => element.CalloutPoint = p, null,
                port => !(port is FigurePort)));
        }
    }
}
