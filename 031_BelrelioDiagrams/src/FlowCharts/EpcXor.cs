/*
 * Supplies "XOR" as the Keyword of an EPC circle connector; nothing else is overridden.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.Xor")]
    public class EpcXor : EpcCircleBase
    {
        protected override string Keyword => "XOR";
    }
}
