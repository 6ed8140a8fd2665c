using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Документ
	/// </summary>
	[StoredClass("Epc.Document")]
	public class EpcDocument : FlowChartDocument
	{

	}
}
