/*
 * Dispatch interface keyed on IDrawingElement that inserts image bytes at a point and returns an
 * element.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(Key = typeof(IDrawingElement))]
	public interface IInsertPicture
	{
		IDrawingElement InsertPicture(IDrawingElement element, Vector2D point, byte[] imageData);
	}
}
