// Stand-in for Divelements.SandRibbon.Ribbon (Divelements SandRibbon for WPF): the ribbon, a plain items control
// whose items are its tabs, with the editing contexts (contextual tab groups) it knows.
using System.Windows.Controls;
namespace Divelements.SandRibbon
{
	public class Ribbon : ItemsControl
	{
		public ItemCollection Tabs
		{
			get { return Items; }
		}

		public EditingContextCollection EditingContexts { get; } = new EditingContextCollection();
	}
}
