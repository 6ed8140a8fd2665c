// Stand-in for ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator: a line between menu items.
namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
	public class Separator : System.Windows.Controls.Separator
	{
	}
}
