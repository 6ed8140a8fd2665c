/*
 * Builds handles for dimension elements: base handles are gathered into a scratch list, every
 * connect-point handle among them is dropped, and two new connect handles are added for the start
 * and end points.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanDimensionBase))]
    public class FloorPlanDimensionBaseAdornersProvider : AdornersProvider<FloorPlanDimensionBase>
    {
        public override void GetAdorners(FloorPlanDimensionBase element, IList<Adorner> adorners)
        {
            // The scratch list lets base connect-point handles be filtered out before anything
            // reaches the caller's list.
            List<Adorner> list = new List<Adorner>();
            base.GetAdorners(element, list);

            foreach (Adorner adorner in list)
            {
                if (!(adorner is ConnectPointAdorner))
                {
                    adorners.Add(adorner);
                }
            }
            // The last lambda rejects FigurePort targets, so the start and end may snap only to
            // other kinds of port.
            adorners.Add(new ConnectPointAdorner(Container, element, element.StartPort, () => element.StartPoint, p => element.StartPoint = p, null,
                port => !(port is FigurePort)));
            adorners.Add(new ConnectPointAdorner(Container, element, element.EndPort, () => element.EndPoint, p => element.EndPoint = p, null,
                port => !(port is FigurePort)));
        }
    }
}
