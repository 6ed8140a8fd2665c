/*
 * Lists six BPMN gateway types, starting with DataBasedExclusive at zero.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum BpmnGatewayType {
	DataBasedExclusive, DataBasedExclusive2, EventBasedExclusive, Parallel, Inclusive, Complex
}
