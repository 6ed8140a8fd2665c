/*
 * Flow chart document stored under the name Epc.Document, with no changes.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.Document")]
	public class EpcDocument : FlowChartDocument
	{
	}
}
