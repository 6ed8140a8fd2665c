/*
 * Lists four BPMN event circle types, from CatchingStart to ThrowingEnd.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum BpmnEventCircleType {
	CatchingStart, CatchingIntermediate, ThrowingIntermediate, ThrowingEnd
}
