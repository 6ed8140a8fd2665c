/*
 * Declares the circuit flow document type, with toolbox group Circuits and a layout minimum border
 * of 2.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Circuits.CircuitDocumentType")]
	public class CircuitDocumentType : FlowDocumentTypeBase
	{
		public override string DefaultToolboxGroupName => "Circuits";

		public override int LayoutMinBorder => 2;
	}
}
