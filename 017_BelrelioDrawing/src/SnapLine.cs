/*
 * A snap line is a point, the direction along which its position is compared, and a kind that
 * decides which lines may pair.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public class SnapLine
	{
        public SnapLine()
		{
        }
        public SnapLine(Vector2D point, Direction direction, SnapLineKind snapLineKind)
		{
            this.Point = point;
            this.Direction = direction;
            this.SnapLineKind = snapLineKind;
		}
        public Vector2D Point { get; set; }

        public Direction Direction { get; set; }

        public SnapLineKind SnapLineKind {get;set;}

        /// <summary>
        /// Yields six lines lazily: the centre in both directions, the left and right edge centres
        /// as Horizontal Edge lines, and the top and bottom edge centres as Vertical Edge lines.
        /// </summary>
        public static IEnumerable<SnapLine> GetStandartSnapLines(Rectangle2D bounds)
        {

            yield return new SnapLine(bounds.Center, Direction.Horizontal, SnapLineKind.Center);
            yield return new SnapLine(bounds.Center, Direction.Vertical, SnapLineKind.Center);

            yield return new SnapLine(bounds.LeftCenter, Direction.Horizontal, SnapLineKind.Edge);
            yield return new SnapLine(bounds.RightCenter, Direction.Horizontal, SnapLineKind.Edge);
            yield return new SnapLine(bounds.TopCenter, Direction.Vertical, SnapLineKind.Edge);
            yield return new SnapLine(bounds.BottomCenter, Direction.Vertical, SnapLineKind.Edge);
        }
	}
}
