/*
 * A snap line is a point, a direction and a kind that separates center lines from edge lines.
 * Every property stays settable after either constructor.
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
            Point = point;
            Direction = direction;
            SnapLineKind = snapLineKind;
        }
        public Vector2D Point { get; set; }
        public Direction Direction { get; set; }
        public SnapLineKind SnapLineKind { get; set; }

        /// <summary>
        /// Yields six lines, lazily, for the given bounds: horizontal and vertical center lines
        /// through the center, horizontal edge lines through the left and right midpoints, and
        /// vertical edge lines through the top and bottom midpoints.
        /// </summary>
        public static IEnumerable<SnapLine> GetStandartSnapLines(Rectangle2D bounds)
        {
            yield return new SnapLine(bounds.Center, Belrelio.Direction.Horizontal, SnapLineKind.Center);
            yield return new SnapLine(bounds.Center, Belrelio.Direction.Vertical, SnapLineKind.Center);
            yield return new SnapLine(bounds.LeftCenter, Belrelio.Direction.Horizontal, SnapLineKind.Edge);
            yield return new SnapLine(bounds.RightCenter, Belrelio.Direction.Horizontal, SnapLineKind.Edge);
            yield return new SnapLine(bounds.TopCenter, Belrelio.Direction.Vertical, SnapLineKind.Edge);
            yield return new SnapLine(bounds.BottomCenter, Belrelio.Direction.Vertical, SnapLineKind.Edge);
        }
    }
}
