/*
 * A TQM delay symbol that reuses its base delay shape unchanged under its own stored name.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.Delay")]
	public class TqmDelay : FlowChartDelay
	{
	}
}
