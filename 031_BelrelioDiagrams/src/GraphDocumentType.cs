/*
 * Stored graph document type: it keeps the flow settings but connects ports with the best-distance
 * strategy.
 */
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.GraphDocumentType")]
    public class GraphDocumentType:FlowDocumentTypeBase
    {
        public override IPortConnectionStrategy GetPortConnectionStrategy()
        {
            return new BestDistancePortConnectionStrategy();
        }
    }
}
