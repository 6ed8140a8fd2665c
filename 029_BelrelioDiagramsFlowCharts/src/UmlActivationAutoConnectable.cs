/*
 * When an activation bar is auto-connected, a new diagram connection is created whose end cap is
 * an arrow.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// AutoConnectable for UmlActivation.
    /// </summary>
    [Drawing.Connections.AutoConnectable(typeof(UmlActivation))]
    public class UmlActivationAutoConnectable : Drawing.Connections.AutoConnectable<UmlActivation>
    {
        public override IConnection CreateConnection(UmlActivation element)
        {
            // Only EndCap is set; other connection properties keep their defaults.
            return new Belrelio.Diagrams.Connection
                       {
                           EndCap = LineCap.Arrow4,
                       };
        }
    }
}
