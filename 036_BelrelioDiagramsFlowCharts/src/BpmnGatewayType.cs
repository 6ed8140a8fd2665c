/*
 * Six gateway kinds numbered 0 to 5; DataBasedExclusive is the default.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	public enum BpmnGatewayType
	{
		DataBasedExclusive = 0,
		DataBasedExclusive2 = 1,
		EventBasedExclusive = 2,
		Parallel = 3,
		Inclusive = 4,
		Complex = 5
	}
}
