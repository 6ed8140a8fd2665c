/*
 * A rectangle callout stored as a mind-map element whose port list is emptied right after base
 * registration, so the order of the two calls matters.
 */
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams.AdvancedShapes;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("MindMap.RectangleCallout")]
    public class MindMapRectangleCallout : RectangleCallout
    {
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            Ports.Clear();      // switch off connection ports for element
        }
    }
}
