namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Two history kinds; Deep is 0 and the default.
	/// </summary>
	public enum UmlHistoryKind
	{
		Deep = 0,
		Shallow = 1
	}
}
