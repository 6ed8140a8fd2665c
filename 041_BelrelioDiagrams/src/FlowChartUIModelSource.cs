/*
 * Supplies FlowChartUIModel through the SubModelSource base, with no extra setup.
 */
using Belrelio.Drawing.UI;
using Belrelio.Diagrams.UI;

namespace Belrelio.Diagrams
{
	public class FlowChartUIModelSource : SubModelSource<FlowChartUIModel>
	{
		public FlowChartUIModelSource()
		{
		}
	}
}
