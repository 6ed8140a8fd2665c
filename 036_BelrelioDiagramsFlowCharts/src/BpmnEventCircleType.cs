/*
 * Four event circle kinds numbered 0 to 3; CatchingStart is the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum BpmnEventCircleType
	{
		CatchingStart = 0,
		CatchingIntermediate = 1,
		ThrowingIntermediate = 2,
		ThrowingEnd = 3
	}
}
