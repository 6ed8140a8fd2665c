/*
 * Brings a given drawing element into view.
 */
namespace Belrelio.Drawing
{
	public interface IElementNavigationService
	{
		void ShowElement(IDrawingElement element);
	}
}
