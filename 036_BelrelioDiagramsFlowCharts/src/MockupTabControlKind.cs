/*
 * Four tab placements numbered 0 to 3; Left is the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum MockupTabControlKind
	{
		Left = 0,
		Top = 1,
		Right = 2,
		Bottom = 3
	}
}
