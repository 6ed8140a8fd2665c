// Stand-in for ActiproSoftware.Windows.Controls.Docking.ToolWindow: a tool pane of a ToolWindowContainer.
namespace ActiproSoftware.Windows.Controls.Docking
{
	public class ToolWindow : DockingWindow
	{
	}
}
