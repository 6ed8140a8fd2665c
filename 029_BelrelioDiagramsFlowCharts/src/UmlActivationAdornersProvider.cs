/*
 * Supplies the editing handles for an activation bar: top and bottom resize handles and a connect
 * point on its center port, a smart-tag adorner on highlight, and connect adorners built by the
 * factory.
 */
using System.Collections.Generic;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Implementation of AdornersProvider for UmlActivation.
    /// </summary>
    [Drawing.AdornersProvider(typeof(UmlActivation))]
    public class UmlActivationAdornersProvider : Drawing.AdornersProvider<UmlActivation>
    {
        public override void GetAdorners(UmlActivation element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            // Only vertical resize handles are added, so the bar's width is not offered for
            // dragging here.
            adorners.Add(new Drawing.ResizeAdorner(Container, element, ResizePoint.TopCenter));
            adorners.Add(new Drawing.ResizeAdorner(Container, element, ResizePoint.BottomCenter));

            // Dragging this point moves the element's center through the setter lambda, and the
            // point is tied to CenterPort.
            adorners.Add(new Drawing.Connections.ConnectPointAdorner(Container, element, element.CenterPort,
                () => element.Center, p => element.Center = p));
        }

        public override void GetHighlightAdorners(UmlActivation element, IList<Adorner> adorners)
        {
            base.GetHighlightAdorners(element, adorners);

            adorners.Add(new SmartTagsAdorner(Container, element));
        }

        public override void GetConnectAdorners(UmlActivation element, IList<Adorner> adorners)
        {
            // The base implementation is not called, so only the factory-built group is offered.
            adorners.AddConnectAdornerGroupFromFactory(Container, element, "");
        }
    }
}
