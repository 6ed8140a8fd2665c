/*
 * Lists six chevron side shapes; Plain is zero and therefore the default.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum ChevronSideKind {
	Plain, Round, RightArrow, ComplexRightArrow, LeftArrow, ComplexLeftArrow
}
