/*
 * Eight gateway kinds numbered 0 to 7; DataBasedExclusive is the default value.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum Bpmn2GatewayType
	{
		DataBasedExclusive = 0,
		DataBasedExclusive2 = 1,
		EventBased = 2,
		Parallel = 3,
		Inclusive = 4,
		Complex = 5,
		ExclusiveEventBased = 6,
		ParallelEventBased = 7
	}
}
