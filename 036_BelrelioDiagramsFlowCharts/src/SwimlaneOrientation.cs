namespace Belrelio.Diagrams.FlowCharts
{
	public enum SwimlaneOrientation
	{
		Horizontal = 0,
		/// <summary>
		/// Two lane orientations; Horizontal is 0 and the default.
		/// </summary>
		Vertical = 1
	}
}
