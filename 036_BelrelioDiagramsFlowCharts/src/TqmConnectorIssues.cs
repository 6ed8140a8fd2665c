/*
 * A TQM connector-issues shape that reuses Cross unchanged under its own stored name.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass ("Tqm.ConnectorIssues")]
    public class TqmConnectorIssues: Belrelio.Diagrams.AdvancedShapes.Cross
    {
    }
}
