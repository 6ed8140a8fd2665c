/*
 * Registers the flow chart data shape under the stored name Epc.Database.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.Database")]
	public class EpcDatabase : FlowChartDataBase
	{
	}
}
