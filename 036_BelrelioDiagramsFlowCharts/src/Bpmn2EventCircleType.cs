/*
 * Eight event circle kinds whose names group them into start, intermediate and end, numbered 0 to
 * 7; StartTopLevel is the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum Bpmn2EventCircleType
	{
		StartTopLevel = 0,
		StartEventSubProcessInterrupting = 1,
		StartEventSubProcessNonInterrupting = 2,
		IntermediateCatching = 3,
		IntermediateBoundaryInterrupting = 4,
		IntermediateBoundaryNonInterrupting = 5,
		IntermediateThrowing = 6,
		End = 7
	}
}
