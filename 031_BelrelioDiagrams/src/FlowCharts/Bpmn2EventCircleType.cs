/*
 * Lists eight BPMN 2 event circle types, running from start through intermediate to End.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum Bpmn2EventCircleType {
	StartTopLevel, StartEventSubProcessInterrupting, StartEventSubProcessNonInterrupting, IntermediateCatching,
	IntermediateBoundaryInterrupting, IntermediateBoundaryNonInterrupting, IntermediateThrowing, End
}
