/*
 * Seven activity markers, numbered 0 to 6; Empty is the type's default value.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum Bpmn2ActivityMarker
	{
		Empty = 0,
		SubProcess = 1,
		Loop = 2,
		Parallel = 3,
		Sequental = 4,
		AdHoc = 5,
		Compensation = 6
	}
}
