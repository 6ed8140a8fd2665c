// Stand-in for ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu: a popup menu opened by IsOpen.
namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
	public class ContextMenu : System.Windows.Controls.ContextMenu
	{
	}
}
