/*
 * Computes one logical bounds that encloses several transformed elements. With no rotation it
 * unions their axis-aligned boxes; otherwise it measures every corner in a frame turned by the
 * requested angle and returns a box rotated by that angle.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Helper class for static methods related to <see cref="LogicalBounds"/>.</summary>
    public static class LogicalBoundsHelper
    {
        /// <summary>Builds <see cref="LogicalBounds"/> with specific rotation angle.</summary>
        /// <param name="aspects">Aspects.</param>
        /// <param name="rotationRadians">Rotation radians angle.</param>
        /// <returns><see cref="LogicalBounds"/> with specific rotation angle.</returns>
        public static LogicalBounds BuildLogicalBoundsWithRotation(IEnumerable<ITransformer> aspects, double rotationRadians)
        {
            // Angles within 1e-9 radians of zero count as unrotated, so a plain union of bounding
            // boxes is enough.
            if (Math.Abs(rotationRadians) < 1e-9)
            {
                var boundingBoxes = aspects.Select(aspect => aspect.GetLogicalBounds().GetBoundingBox());
                var union = Rectangle2D.UnionAll(boundingBoxes);
                return new LogicalBounds(union.Location, union.Size, 0);
            }
            else
            {
                // Minimums start at MaxValue and maximums at MinValue, so the first corner
                // examined sets all four.
                var minX = double.MaxValue;
                var minY = double.MaxValue;
                var maxY = double.MinValue;
                var maxX = double.MinValue;
                foreach (var aspect in aspects)
                {
                    var lb = aspect.GetLogicalBounds();
                    // Rotating each corner by the negative angle moves it into the target frame,
                    // where the enclosing box is axis-aligned and simple min and max comparisons
                    // find it.
                    var p0 = lb.GetTopLeft().Rotate(-rotationRadians);
                    var p1 = lb.GetTopRight().Rotate(-rotationRadians);
                    var p2 = lb.GetBottomRight().Rotate(-rotationRadians);
                    var p3 = lb.GetBottomLeft().Rotate(-rotationRadians);
                    minX = Math.Min(minX, Math.Min(Math.Min(p0.X, p1.X), Math.Min(p2.X, p3.X)));
                    minY = Math.Min(minY, Math.Min(Math.Min(p0.Y, p1.Y), Math.Min(p2.Y, p3.Y)));
                    maxY = Math.Max(maxY, Math.Max(Math.Max(p0.Y, p1.Y), Math.Max(p2.Y, p3.Y)));
                    maxX = Math.Max(maxX, Math.Max(Math.Max(p0.X, p1.X), Math.Max(p2.X, p3.X)));
                }

                var width = maxX - minX;
                var height = maxY - minY;
                // Only the minimum corner is rotated back into model coordinates to become the
                // location; the width and height stay as measured in the rotated frame.
                var loc = new Vector2D(minX, minY).Rotate(rotationRadians);
                var size = new Vector2D(width, height);
                // The input angle is in radians, but LogicalBounds receives its rotation in
                // degrees.
                return new LogicalBounds(loc, size, rotationRadians.ConvertToDegrees());
            }
        }
    }
}
