namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Three cap kinds numbered 0 to 2; StartCap is the default.
	/// </summary>
	public enum UmlTransitionCapKind
	{
		StartCap = 0,
		EndCap = 1,
		BothCap = 2
	}
}
