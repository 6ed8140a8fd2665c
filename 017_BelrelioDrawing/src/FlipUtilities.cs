using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Utilities for flipping shapes.
    /// </summary>
    public static class FlipUtilities
    {
        /// <summary>
        /// Returns the average of the bounding-box centers. The divisor is at least 1, so an empty
        /// sequence returns Vector2D.Empty instead of dividing by zero.
        /// </summary>
        private static Vector2D GetCenterPoint(IEnumerable<IDrawingElement> shapes)
        {
            if (shapes == null)
                return Vector2D.Empty;
            Vector2D result = Vector2D.Empty;
            int count = 0;
            foreach (IDrawingElement element in shapes)
            {
                result += element.GetBoundingBox().Center;
                ++count;
            }
            return result / Math.Max(count, 1);
        }

        /// <summary>
        /// Flip collection of shapes.
        /// </summary>
        /// <param name="shapes">Collection of shapes.</param>
        /// <param name="container">Container for resolving services.</param>
        /// <param name="direction">Flip direction.</param>
        public static void FlipCollection(IEnumerable<IDrawingElement> shapes, IContainer container, Direction direction)
        {
            var common = Rectangle2D.UnionAll(shapes.Select(s => s.GetBoundingBox()));
            foreach (var element in shapes)
            {
                var transform = container.Resolve<ITransformer>(element);
                if (transform != null)
                {
                    // Doubling the distance from the shape's center to the group center mirrors
                    // the center across it. For example, a group center of 50 and a shape center
                    // of 30 give a move of 40, which places the shape center at 70.
                    var delta = (common.Center[direction] - element.GetBoundingBox().Center[direction]) * 2;                    
                    transform.Move(new Vector2D(direction, delta, 0));
                    // After the shape is moved to its mirrored place, it is flipped about its own
                    // axis, which completes a mirror of the whole group.
                    transform.Flip(direction);
                }
            }
        }

        /// <summary>
        /// Flip rotated shape.
        /// </summary>
        /// <param name="direction">Flip direction.</param>
        /// <param name="rotation">Angle of shape.</param>
        /// <param name="rotate">Delegate to rotate shape.</param>
        /// <param name="flip">Delegate to flip shape.</param>
        public static void FlipRotatedShape(Direction direction, double rotation,
            Action<double> rotate, Action<Direction> flip)
        {
            // Shapes with no rotation are only flipped.
            if (Math.Abs(rotation) > 1e-9)
            {
                double addRotate = 0;
                double rot = ((rotation % 360) + 360) % 360;
                // For angles near horizontal, the rotation is reversed before flipping. For angles
                // between 90 and 270, the flip axis is swapped and the rotation is offset by 90.
                // For example, a rotation of 120 gives an extra rotation of -60.
                if (rot < 90 || rot > 270)
                {
                    addRotate = -rot * 2;
                }
                else
                {
                    addRotate = -(rot - 90) * 2;
                    direction = Vector2D.PerpendicularDirection(direction);
                }
                rotate(addRotate);
            }
            flip(direction);
        }
    }
}
