// Stand-in for ActiproSoftware.Windows.Controls.Ribbon.RibbonWindow: the window that hosts a ribbon.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon
{
	public class RibbonWindow : Window
	{
	}
}
