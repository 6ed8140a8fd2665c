/*
 * Lists BPMN 2 event images; None is zero and therefore the default.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum Bpmn2EventImageType {
	None, Message, Timer, Escalation, Conditional, Link, Error, Cancel, Compensation, Signal, Multiple, ParallelMultiple, Terminate
}
