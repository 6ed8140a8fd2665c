/*
 * Builds one logical bounds box that encloses several transformers' bounds, aligned to a given
 * rotation. A rotation near zero takes the union of each part's bounding box. Otherwise each
 * part's four corners are rotated back by the angle and the min/max frame is found in that space.
 * That frame's top-left corner is then rotated forward again to give the location, while its width
 * and height stay measured along the rotated axes.
 */
using Belrelio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public static class LogicalBoundsHelper
    {
        public static LogicalBounds BuildLogicalBoundsWithRotation(IEnumerable<ITransformer> aspects, double rotationRadians)
        {
            // Angles under 1e-9 radians count as zero, so floating-point noise does not send input
            // down the rotated path.
            if (Math.Abs(rotationRadians) < 1e-9)
            {
                List<Rectangle2D> rects = new List<Rectangle2D>();
                foreach (var aspect in aspects)
                    rects.Add(aspect.GetLogicalBounds().GetBoundingBox());
                // The union is axis-aligned, so the result carries rotation 0.
                Rectangle2D rect = Rectangle2D.UnionAll(rects);
                return new LogicalBounds(rect.Location, rect.Size, 0);
            }
            else
            {
                // Extremes start at the opposite limits so the first corner replaces them; with no
                // aspects they are never replaced and width and height overflow to negative
                // infinity.
                double left = double.MaxValue;
                double top = double.MaxValue;
                double right = double.MinValue;
                double bottom = double.MinValue;
                foreach (var aspect in aspects)
                {
                    LogicalBounds aspectLogicalBounds = aspect.GetLogicalBounds();
                    // Rotating every corner by -rotationRadians puts them in a frame where the
                    // target box is axis-aligned, so plain min and max find it.
                    Vector2D topLeft = aspectLogicalBounds.GetTopLeft().Rotate(-rotationRadians);
                    Vector2D topRight = aspectLogicalBounds.GetTopRight().Rotate(-rotationRadians);
                    Vector2D bottomRight = aspectLogicalBounds.GetBottomRight().Rotate(-rotationRadians);
                    Vector2D bottomLeft = aspectLogicalBounds.GetBottomLeft().Rotate(-rotationRadians);
                    left = Math.Min(left, Math.Min(Math.Min(topLeft.X, topRight.X), Math.Min(bottomRight.X, bottomLeft.X)));
                    top = Math.Min(top, Math.Min(Math.Min(topLeft.Y, topRight.Y), Math.Min(bottomRight.Y, bottomLeft.Y)));
                    bottom = Math.Max(bottom, Math.Max(Math.Max(topLeft.Y, topRight.Y), Math.Max(bottomRight.Y, bottomLeft.Y)));
                    right = Math.Max(right, Math.Max(Math.Max(topLeft.X, topRight.X), Math.Max(bottomRight.X, bottomLeft.X)));
                }
                double width = right - left;
                double height = bottom - top;
                // Only the location goes back through the rotation; size stays in the rotated
                // frame.
                Vector2D location = new Vector2D(left, top).Rotate(rotationRadians);
                Vector2D size = new Vector2D(width, height);
                // The rotation is passed in degrees, so radians are converted here.
                return new LogicalBounds(location, size, GeometryUtilities.ConvertToDegrees(rotationRadians));
            }
        }
    }
}
