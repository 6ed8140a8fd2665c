// Stand-in for Divelements.SandRibbon.RibbonGallery (Divelements SandRibbon for WPF): a gallery placed on a ribbon.
namespace Divelements.SandRibbon
{
	public class RibbonGallery : Gallery
	{
	}
}
