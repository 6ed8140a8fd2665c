/*
 * Supplies "V" as the Keyword of an EPC circle connector; nothing else is overridden.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.Or")]
    public class EpcOr : EpcCircleBase
    {
        protected override string Keyword => "V";
    }
}
