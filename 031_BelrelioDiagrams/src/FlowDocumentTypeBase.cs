/*
 * Document base for flow diagrams that switches port connection to the flowchart strategy and
 * inherits everything else.
 */
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    public abstract class FlowDocumentTypeBase:DocumentType
    {

        public override IPortConnectionStrategy GetPortConnectionStrategy()
        {
            return new FlowChartPortConnectionStrategy();
        }
    }
}
