/*
 * Lists four arrow cycle kinds; Common comes first, so it is zero.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum ArrowCycleKind {
	Common, Plain, Common2, Complex
}
