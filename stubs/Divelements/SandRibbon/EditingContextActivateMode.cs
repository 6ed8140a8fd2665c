// Stand-in for Divelements.SandRibbon.EditingContextActivateMode (Divelements SandRibbon for WPF): how activating
// an editing context treats its tabs.
namespace Divelements.SandRibbon
{
	public enum EditingContextActivateMode
	{
		ActivateOrShowTabs
	}
}
