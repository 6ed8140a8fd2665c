/*
 * Asks the host to show a given drawing element.
 */
namespace Belrelio.Drawing;

public interface IElementNavigationService
{
    void ShowElement(IDrawingElement element);
}
