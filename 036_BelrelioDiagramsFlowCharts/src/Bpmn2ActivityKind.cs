/*
 * Names four BPMN 2 activity kinds, numbered explicitly 0 through 3.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum Bpmn2ActivityKind
	{
		Task = 0,
		Transaction = 1,
		EventSubProcess = 2,
		CallActivity = 3
	}
}
