/*
 * An empty FlowChartData subclass stored under the name Sdl.Save.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Sdl.Save")]
	public class SdlSave : FlowChartData
	{
	}
}
