/*
 * Three ellipse cycle kinds numbered 0 to 2; Forward is the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum EllipseCycleKind
	{
		Forward = 0,
		Backward = 1,
		DoubleSide = 2
	}
}
