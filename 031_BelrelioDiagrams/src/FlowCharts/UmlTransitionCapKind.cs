/*
 * Lists the kinds of UML transition cap: start, end, or both.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum UmlTransitionCapKind {
	StartCap, EndCap, BothCap
}
