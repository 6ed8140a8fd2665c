// Stand-in for ActiproSoftware.Windows.Controls.Docking.TabbedMdiHost: shows the dock site's document windows
// as tabs.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public class TabbedMdiHost : TabControl
	{
		public TabbedMdiHost()
		{
			Loaded += (s, e) =>
			{
				DependencyObject parent = this;
				while (parent != null && !(parent is DockSite))
					parent = LogicalTreeHelper.GetParent(parent);
				if (parent is DockSite dockSite)
					ItemsSource = dockSite.DocumentWindows;
			};
		}
	}
}
