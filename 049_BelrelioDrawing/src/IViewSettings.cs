/*
 * Appearance settings for a view: template, background brush and whether scroll bars show.
 */
using System.Windows;
using System.Windows.Media;

namespace Belrelio.Drawing
{
	public interface IViewSettings
	{
		DataTemplate ViewTemplate { get; }
		Brush ViewBackground { get; }
		bool ShowScrollBars { get; }
	}
}
