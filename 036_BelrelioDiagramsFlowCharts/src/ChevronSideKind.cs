/*
 * Six chevron side kinds numbered 0 to 5; Plain is the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum ChevronSideKind
	{
		Plain = 0,
		Round = 1,
		RightArrow = 2,
		ComplexRightArrow = 3,
		LeftArrow = 4,
		ComplexLeftArrow = 5
	}
}
