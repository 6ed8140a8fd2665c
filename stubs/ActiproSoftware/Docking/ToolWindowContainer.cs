// Stand-in for ActiproSoftware.Windows.Controls.Docking.ToolWindowContainer: tool windows as tabs.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public class ToolWindowContainer : TabControl
	{
		public ToolWindowContainer()
		{
			TabStripPlacement = Dock.Bottom;
		}
	}
}
