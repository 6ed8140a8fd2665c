/*
 * Supplies "Λ" as the Keyword of an EPC circle connector; nothing else is overridden.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.And")]
    public class EpcAnd : EpcCircleBase
    {
        protected override string Keyword => "Λ";
    }
}
