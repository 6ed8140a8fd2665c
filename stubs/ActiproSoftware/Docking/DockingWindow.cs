// Stand-in for ActiproSoftware.Windows.Controls.Docking.DockingWindow: a titled tab page of a docking layout.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public abstract class DockingWindow : TabItem
	{
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(DockingWindow),
			new FrameworkPropertyMetadata(null, (d, e) => ((DockingWindow)d).Header = e.NewValue));

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		protected DockSite dockSite;

		public DockSite DockSite
		{
			get
			{
				if (dockSite == null)
				{
					DependencyObject parent = this;
					while (parent != null && !(parent is DockSite))
						parent = LogicalTreeHelper.GetParent(parent) ?? VisualTreeHelper.GetParent(parent);
					dockSite = parent as DockSite;
				}
				return dockSite;
			}
		}

		/// <summary>
		/// Brings the window forward in its container and tells the dock site.
		/// </summary>
		public void Activate()
		{
			IsSelected = true;
			Focus();
			DockSite?.OnWindowActivated(this);
		}
	}
}
