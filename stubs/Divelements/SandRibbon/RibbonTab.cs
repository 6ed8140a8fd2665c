// Stand-in for Divelements.SandRibbon.RibbonTab (Divelements SandRibbon for WPF): one tab of a ribbon, a plain
// items control holding the tab's groups.
using System.Windows.Controls;

namespace Divelements.SandRibbon
{
	public class RibbonTab : ItemsControl
	{
	}
}
