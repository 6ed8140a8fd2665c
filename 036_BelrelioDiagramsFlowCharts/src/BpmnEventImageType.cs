/*
 * Eleven event image kinds numbered 0 to 10, with Plain as the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum BpmnEventImageType
	{
		Plain = 0,
		Message = 1,
		Timer = 2,
		Error = 3,
		Cancel = 4,
		Compensation = 5,
		Conditional = 6,
		Signal = 7,
		Multiple = 8,
		Link = 9,
		Terminate = 10
	}
}
