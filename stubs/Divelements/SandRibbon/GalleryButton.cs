// Stand-in for Divelements.SandRibbon.GalleryButton (Divelements SandRibbon for WPF): the button that shows one
// item of a gallery.
using System.Windows.Controls;
namespace Divelements.SandRibbon
{
	public class GalleryButton : Button
	{
	}
}
