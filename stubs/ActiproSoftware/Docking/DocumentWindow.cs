// Stand-in for ActiproSoftware.Windows.Controls.Docking.DocumentWindow: a document tab, shown by the dock site's
// TabbedMdiHost.
namespace ActiproSoftware.Windows.Controls.Docking
{
	public class DocumentWindow : DockingWindow
	{
		public DocumentWindow(DockSite dockSite)
		{
			this.dockSite = dockSite;
			dockSite.DocumentWindows.Add(this);
		}

		/// <summary>
		/// Closes the window unless a WindowsClosing handler cancels it.
		/// </summary>
		public void Close()
		{
			var e = new DockingWindowsEventArgs(new[] { this });
			dockSite.OnWindowClosing(e);
			if (e.Cancel)
				return;
			dockSite.DocumentWindows.Remove(this);
			dockSite.OnWindowClosed(e);
		}
	}
}
