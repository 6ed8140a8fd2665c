using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Соединитель на другой странице
	/// </summary>
	[StoredClass("Sdl.OffPageReference")]
	public class SdlOffPageReference : FlowChartOffPageReference
	{
	}
}
