// Stand-in for ActiproSoftware.Windows.Controls.Docking.Workspace: the area that holds the documents host.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking
{
	public class Workspace : ContentControl
	{
	}
}
