/*
 * Declares operations that place image bytes or a text string within given bounds on a drawing
 * element, each returning an element.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface (Key = typeof(IDrawingElement))]
	public interface IInsertPicture
	{
		IDrawingElement InsertPicture (IDrawingElement element, Rectangle2D bounds, byte[] imageData);
		IDrawingElement InsertText (IDrawingElement element, Rectangle2D bounds, string text);
	}
}
