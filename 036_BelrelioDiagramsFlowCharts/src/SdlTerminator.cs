using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Окончание
	/// </summary>
	[StoredClass("Sdl.Terminator")]
	public class SdlTerminator : FlowChartTerminator
	{

	}
}
