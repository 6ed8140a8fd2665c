using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     Sdl on-page reference.
	/// </summary>
	[StoredClass("Sdl.OnPageReference")]
	public class SdlOnPageReference: FlowChartOnPageReference
	{
	}
}
