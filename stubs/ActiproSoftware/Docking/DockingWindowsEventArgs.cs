// Stand-in for ActiproSoftware.Windows.Controls.Docking.DockingWindowsEventArgs: the windows of a closing or
// closed event; a closing handler may cancel.
using System.Collections.Generic;
using System.ComponentModel;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public class DockingWindowsEventArgs : CancelEventArgs
	{
		public DockingWindowsEventArgs(IList<DockingWindow> windows)
		{
			Windows = windows;
		}

		public IList<DockingWindow> Windows { get; }
	}
}
