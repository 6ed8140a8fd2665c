/*
 * A disk storage symbol drawn exactly like its base cylinder shape, under its own stored name.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	using Belrelio.Serialization;

	[StoredClass("Sdl.DiskStorage")]
	public class SdlDiskStorage : FlowChartDataBase
	{
	}
}
