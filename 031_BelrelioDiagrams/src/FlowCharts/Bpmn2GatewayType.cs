/*
 * Lists eight BPMN 2 gateway types, starting with DataBasedExclusive at zero.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum Bpmn2GatewayType {
	DataBasedExclusive, DataBasedExclusive2, EventBased, Parallel, Inclusive, Complex, ExclusiveEventBased, ParallelEventBased
}
