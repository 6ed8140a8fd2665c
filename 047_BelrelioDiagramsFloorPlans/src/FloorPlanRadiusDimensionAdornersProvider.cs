/*
 * Adds a connectable handle to radius dimensions, tied to CalloutPort, that reads and writes
 * CalloutPoint through lambdas.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanRadiusDimension))]
    public class FloorPlanRadiusDimensionAdornersProvider : AdornersProvider<FloorPlanRadiusDimension>
    {
        public override void GetAdorners(FloorPlanRadiusDimension element, System.Collections.Generic.IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new ConnectPointAdorner(Container, element, element.CalloutPort, () => element.CalloutPoint, p => { element.CalloutPoint = p; }));
        }
    }
}
