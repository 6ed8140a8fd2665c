// Stand-in for Divelements.SandRibbon.Gallery (Divelements SandRibbon for WPF): an items control that shows each
// item in a GalleryButton.
using System.Windows;
using System.Windows.Controls;
namespace Divelements.SandRibbon
{
	public class Gallery : ItemsControl
	{
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new GalleryButton();
		}

		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			return item is GalleryButton;
		}
	}
}
