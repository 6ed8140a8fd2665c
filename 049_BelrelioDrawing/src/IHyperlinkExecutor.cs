/*
 * Performs navigation for a Hyperlink behind an interface.
 */
namespace Belrelio.Drawing
{
	public interface IHyperlinkExecutor
	{
		void Navigate(Hyperlink hyperlink);
	}
}
