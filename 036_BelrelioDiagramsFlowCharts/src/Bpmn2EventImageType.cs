/*
 * Thirteen event image kinds numbered 0 to 12; None is the type's default value.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum Bpmn2EventImageType
	{
		None = 0,
		Message = 1,
		Timer = 2,
		Escalation = 3,
		Conditional = 4,
		Link = 5,
		Error = 6,
		Cancel = 7,
		Compensation = 8,
		Signal = 9,
		Multiple = 10,
		ParallelMultiple = 11,
		Terminate = 12
	}
}
