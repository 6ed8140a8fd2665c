// Stand-in for ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs: the arguments of a ribbon
// control's Click event.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
	public class ExecuteRoutedEventArgs : RoutedEventArgs
	{
	}
}
