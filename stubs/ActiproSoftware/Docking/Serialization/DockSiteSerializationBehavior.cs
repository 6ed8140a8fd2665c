// Stand-in for ActiproSoftware.Windows.Controls.Docking.Serialization.DockSiteSerializationBehavior.
namespace ActiproSoftware.Windows.Controls.Docking.Serialization
{
	public enum DockSiteSerializationBehavior
	{
		Default,
		All
	}
}
