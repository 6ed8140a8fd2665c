// Stand-in for Divelements.SandRibbon.EditingContext (Divelements SandRibbon for WPF): a named, coloured group of
// contextual tabs that is shown while it is active.
using System.Windows;
using System.Windows.Media;
namespace Divelements.SandRibbon
{
	public class EditingContext : DependencyObject
	{
		public string Reference { get; set; }

		public string Text { get; set; }

		public Color Color { get; set; }

		public bool IsActive { get; private set; }

		public void Activate(EditingContextActivateMode mode)
		{
			IsActive = true;
		}

		public void Deactivate()
		{
			IsActive = false;
		}
	}
}
