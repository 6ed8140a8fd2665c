// Stand-in for ActiproSoftware.Windows.Controls.Docking.DockingWindowEventArgs: names the window of an event.
using System;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public class DockingWindowEventArgs : EventArgs
	{
		public DockingWindowEventArgs(DockingWindow window)
		{
			Window = window;
		}

		public DockingWindow Window { get; }
	}
}
