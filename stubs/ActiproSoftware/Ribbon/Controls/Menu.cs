// Stand-in for ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu: a vertical list of menu items.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
	public class Menu : ItemsControl
	{
	}
}
