using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents the TqmConnectorIssues class.
    /// </summary>
    [StoredClass("Tqm.ConnectorIssues")]
    public class TqmConnectorIssues : Cross
    {
    }
}
