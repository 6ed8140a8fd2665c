/*
 * Eight task kinds numbered 0 to 7, with Empty as the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum Bpmn2TaskType
	{
		Empty = 0,
		Send = 1,
		Receive = 2,
		User = 3,
		Manual = 4,
		Business = 5,
		Service = 6,
		Script = 7
	}
}
