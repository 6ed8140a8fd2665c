/*
 * An EPC XOR connector: an EpcCircleBase whose keyword is the text "XOR".
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Epc.Xor")]
    public class EpcXor : EpcCircleBase
    {
        protected override string Keyword
        {
            get { return "XOR"; }
        }
    }
}
