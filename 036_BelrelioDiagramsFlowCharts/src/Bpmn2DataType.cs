/*
 * Six data kinds numbered 0 to 5; Object is the default value.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum Bpmn2DataType
	{
		Object = 0,
		Input = 1,
		Output = 2,
		Collection = 3,
		InputCollection = 4,
		OutputCollection = 5
	}
}
