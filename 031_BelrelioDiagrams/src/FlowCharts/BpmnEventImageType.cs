/*
 * Lists eleven BPMN event images; Plain is zero and therefore the default.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum BpmnEventImageType {
	Plain, Message, Timer, Error, Cancel, Compensation, Conditional, Signal, Multiple, Link, Terminate
}
