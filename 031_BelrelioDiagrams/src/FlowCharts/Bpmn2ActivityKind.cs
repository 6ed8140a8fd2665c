/*
 * Lists four BPMN 2 activity kinds, starting with Task at zero.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum Bpmn2ActivityKind {
	Task, Transaction, EventSubProcess, CallActivity
}
