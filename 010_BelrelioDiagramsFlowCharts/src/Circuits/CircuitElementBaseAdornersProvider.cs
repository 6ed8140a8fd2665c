/*
 * Supplies the handles shown around a selected circuit element. It first lets the base provider
 * add its handles, then appends delete, smart-tag, move/clone, rotate, link and text-position
 * handles, and finally one auto-connect handle for each known port.
 */
using Belrelio.Diagrams;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [AdornersProvider(typeof(CircuitElementBase))]
    public class CircuitElementBaseAdornersProvider : AdornersProvider<CircuitElementBase>
    {
        public override void GetAdorners(CircuitElementBase element, IList<Adorner> adorners)
        {
            // Base adorners are added first, so the circuit-specific handles come after them in
            // the list.
            base.GetAdorners(element, adorners);
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
            adorners.Add(new MoveCloneAdorner(Container, element));
            adorners.Add(new RotateAdorner(Container, element, null));
            adorners.Add(new LinkAdorner(Container, element));
            adorners.Add(new CircuitElementBaseTextPositionAdorner(Container, element));
            // An element that reports no known ports gets no auto-connect handles, and the loop
            // adds nothing.
            foreach (var port in element.GetKnownPorts())
            {
                adorners.Add(new AutoConnectPointAdorner(Container, element, port));
            }
        }
    }
}
