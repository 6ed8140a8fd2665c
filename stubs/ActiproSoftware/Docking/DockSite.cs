// Stand-in for ActiproSoftware.Windows.Controls.Docking.DockSite: the root of a docking layout; holds the
// document windows and raises the window events.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public class DockSite : ContentControl
	{
		public ObservableCollection<DocumentWindow> DocumentWindows { get; } = new ObservableCollection<DocumentWindow>();

		public event EventHandler<DockingWindowEventArgs> WindowActivated;

		public event EventHandler<DockingWindowsEventArgs> WindowsClosing;

		public event EventHandler<DockingWindowsEventArgs> WindowsClosed;

		internal void OnWindowActivated(DockingWindow window)
		{
			WindowActivated?.Invoke(this, new DockingWindowEventArgs(window));
		}

		internal void OnWindowClosing(DockingWindowsEventArgs e)
		{
			WindowsClosing?.Invoke(this, e);
		}

		internal void OnWindowClosed(DockingWindowsEventArgs e)
		{
			WindowsClosed?.Invoke(this, e);
		}
	}
}
