/*
 * Point adorner styles; many names are aliases, so Square, Circle, Special, RoundedRectangle, Text
 * and Cross equal SubPoint and VerticalSplitter equals MoveY.
 */
namespace Belrelio.Drawing
{
	public enum PointAdornerStyle
	{
		MainPoint = 0,
		SubPoint = 1,
		OffsetSubPoint = 2,
		MoveX = 3,
		MoveY = 4,
		Triangle = 5,
		Square = SubPoint,
		Circle = SubPoint,
		Special = SubPoint,
		RoundedRectangle = SubPoint,
		VerticalSplitter = MoveY,
		Text = SubPoint,
		Cross = SubPoint
	}
}
