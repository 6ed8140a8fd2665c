/*
 * Lists six BPMN activity types, from Task to ExpandedSubprocess.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum BpmnActivityType {
	Task, MultipleInstances, Loop, AdHocSubprocess, CollapsedSubprocess, ExpandedSubprocess
}
