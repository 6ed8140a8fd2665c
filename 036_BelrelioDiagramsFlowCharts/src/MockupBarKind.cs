/*
 * Three bar kinds numbered 0 to 2; ButtonBar is the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum MockupBarKind
	{
		ButtonBar = 0,
		MenuBar = 1,
		LinkBar = 2
	}
}
