/*
 * An empty FlowChartDataBase subclass, stored under the name Epc.Database.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.Database")]
	public class EpcDatabase : FlowChartDataBase
	{
	}
}
