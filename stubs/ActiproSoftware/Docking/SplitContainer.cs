// Stand-in for ActiproSoftware.Windows.Controls.Docking.SplitContainer: lays its children out side by side
// (Horizontal) or one above the other (Vertical).
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public class SplitContainer : StackPanel
	{
		public SplitContainer()
		{
			Orientation = Orientation.Horizontal;
		}
	}
}
