/*
 * Declares a stored flow-document type whose default toolbox group is "Circuits" and whose layout
 * uses a minimum border of 2.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Circuits.CircuitDocumentType")]
    public class CircuitDocumentType : FlowDocumentTypeBase
    {       
        public override string DefaultToolboxGroupName
        {
            get { return "Circuits"; }
        }

        public override int LayoutMinBorder { get { return 2; } }
    }
}
