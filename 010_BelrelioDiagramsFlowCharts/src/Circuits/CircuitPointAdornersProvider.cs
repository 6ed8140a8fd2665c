/*
 * Supplies the handles for a circuit point: delete, smart tag, move/clone, link, an
 * outside-connect handle on its figure port, and the shared text-position handle. Unlike the
 * circuit element provider, it adds no base, rotate or per-port auto-connect handles.
 */
using Belrelio.Diagrams;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [AdornersProvider(typeof(CircuitPoint))]
    public class CircuitPointAdornersProvider : AdornersProvider<CircuitPoint>
    {
        public override void GetAdorners(CircuitPoint element, IList<Adorner> adorners)
        {
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
            adorners.Add(new MoveCloneAdorner(Container, element));
            adorners.Add(new LinkAdorner(Container, element));
            // Connections are offered through the point's FigurePort rather than through a list of
            // known ports.
            adorners.Add(new OutsideConnectAdorner(Container, element, element.FigurePort));
            adorners.Add(new CircuitElementBaseTextPositionAdorner(Container, element));
        }
    }
}
