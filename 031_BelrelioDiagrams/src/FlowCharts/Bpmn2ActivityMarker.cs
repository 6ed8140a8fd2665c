/*
 * Lists BPMN 2 activity markers; Empty is zero and therefore the default.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum Bpmn2ActivityMarker {
	Empty, SubProcess, Loop, Parallel, Sequental, AdHoc, Compensation
}
