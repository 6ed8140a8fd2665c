/*
 * A TQM off-page reference that reuses its base shape unchanged under its own stored name.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.OffPageReference")]
	public class TqmOffPageReference : FlowChartOffPageReference
	{
	}
}
