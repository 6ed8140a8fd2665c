/*
 * Mirrors drawing elements along one axis. FlipCollection reflects each shape's position about the
 * centre of the shapes' combined bounding box, then flips the shape itself through its resolved
 * ITransformer. FlipRotatedShape turns a flip of a rotated shape into an optional rotation
 * callback followed by a flip callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public static class FlipUtilities
    {
        /// <summary>
        /// Averages the centres of the shapes' bounding boxes. Null input yields Vector2D.Empty; an
        /// empty sequence divides by Math.Max(0, 1) = 1 and so also yields Empty.
        /// </summary>
        private static Vector2D GetCenterPoint(IEnumerable<IDrawingElement> shapes)
        {
            if (shapes == null)
                return Vector2D.Empty;

            Vector2D center = Vector2D.Empty;
            int count = 0;
            foreach (IDrawingElement element in shapes)
            {
                center += element.GetBoundingBox().Center;
                count++;
            }

            return center / Math.Max(count, 1);
        }

        public static void FlipCollection(IEnumerable<IDrawingElement> shapes, IContainer container, Direction direction)
        {
            Rectangle2D bb = Rectangle2D.UnionAll(shapes.Select(s => s.GetBoundingBox()));

            foreach (IDrawingElement shape in shapes)
            {
                ITransformer transformer = container.Resolve<ITransformer>(shape);

                // Shapes for which the container resolves no transformer are neither moved nor
                // flipped.
                if (transformer != null)
                {
                    // Moves the shape centre to its mirror image about the union centre. With a
                    // union centre of 50 and a shape centre of 30, delta is 40, so the centre
                    // lands on 70.
                    double delta = 2 * (bb.Center[direction] - shape.GetBoundingBox().Center[direction]);
                    transformer.Move(new Vector2D(direction, delta, 0));

                    transformer.Flip(direction);
                }
            }
        }

        public static void FlipRotatedShape(Direction direction, double rotation, Action<double> rotate, Action<Direction> flip)
        {
            // Rotations within 1e-9 degrees of zero count as none and only flip.
            if (Math.Abs(rotation) > 1e-09)
            {
                double delta = 0;
                // Normalises the rotation into [0, 360), so -30 becomes 330.
                double angle = ((rotation % 360) + 360) % 360;
                // Angles below 90 or above 270 keep the direction and rotate by minus twice the
                // angle, so 30 gives -60. Other angles are measured from 90 and flip along the
                // perpendicular axis instead, so 120 gives -60.
                if (angle < 90 || angle > 270)
                    delta = -angle * 2;
                else
                {
                    delta = -(angle - 90) * 2;
                    direction = Vector2D.PerpendicularDirection(direction);
                }

                // The rotation callback always runs before the flip callback.
                rotate.Invoke(delta);
            }
            flip.Invoke(direction);
        }
    }
}
