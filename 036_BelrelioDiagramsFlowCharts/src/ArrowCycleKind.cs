/*
 * Names four arrow cycle kinds, numbered explicitly from 0 to 3.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum ArrowCycleKind
	{
		Common = 0,
		Plain = 1,
		Common2 = 2,
		Complex = 3
	}
}
