/*
 * Six activity kinds numbered 0 to 5; Task is the default value.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum BpmnActivityType
	{
		Task = 0,
		MultipleInstances = 1,
		Loop = 2,
		AdHocSubprocess = 3,
		CollapsedSubprocess = 4,
		ExpandedSubprocess = 5
	}
}
