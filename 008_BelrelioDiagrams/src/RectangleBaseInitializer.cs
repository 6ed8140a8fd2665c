/*
 * Initializes rectangle elements: the "Normal" style, a position taken from a drag, or a drop
 * point with an enlarged size.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Initializer(typeof(RectangleBase))]
public class RectangleBaseInitializer : Initializer<RectangleBase>
{
	public override void InitProperties(RectangleBase element)
	{
		element.StyleName = "Normal";
	}

	public override void InitPosition(RectangleBase element, Vector2D startPoint, Vector2D endPoint)
	{
		// endPoint - startPoint has negative components when dragging up or left, so the rectangle
		// goes through GetPositiveRectangle before its Location and Size are copied.
		Rectangle2D positiveRectangle = new Rectangle2D(startPoint, endPoint - startPoint).GetPositiveRectangle();
		element.Location = positiveRectangle.Location;
		element.Size = positiveRectangle.Size;
	}

	public override void Drop(RectangleBase element, Vector2D point)
	{
		element.Location = point;
		// The drop point becomes the element's location, and the size grows 2.5 times; for
		// example, 40x20 becomes 100x50.
		element.Size *= 2.5;
	}
}
