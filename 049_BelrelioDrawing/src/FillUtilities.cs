/*
 * Helpers for editing and placing gradient fills. CreateNewStop and ClampOffset each turn a point
 * into a 0..1 offset along the gradient line through CalculateOffset. CreateNewStop then inserts a
 * stop with an interpolated colour, and ClampOffset limits where an existing stop may be dragged.
 */
namespace Belrelio.Drawing
{
    public static class FillUtilities
    {
        /// <summary>
        /// Undoes an element's rotation and location on a fill in absolute coordinates, so that the fill
        /// stays in place when drawn in the element's local space; other fills (and no fill) are returned as they are.
        /// </summary>
        public static FillPattern UnTransformFill(this FillPattern fill, Vector2D location, double rotation)
        {
            if (fill == null || !fill.IsInAbsoluteCoordinates)
                return fill;
            var transform = AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(rotation)) * AffineTransform.CreateTranslateTransform(location);
            return fill.ApplyTransform(transform.Inverse());
        }

        public static int CreateNewStop(GradientFillBase fill, Vector2D point, Vector2D startPoint, Vector2D endPoint)
        {
            var offset = CalculateOffset(point, startPoint, endPoint);
            // If no stop lies beyond the offset, index stays at the end, so the new stop goes last and
            // takes the last stop's colour.
            int index = fill.Stops.Count;
            // The new stop goes before the first stop with a strictly greater offset. Example:
            // stops at 0, 0.5 and 1 with offset 0.25 give index 1, coloured between the stops at 0
            // and 0.5. Both branches read the colour from an existing stop, so at least one stop
            // must exist.
            for (int i = 0; i < fill.Stops.Count; i++)
            {
                if (fill.Stops[i].Offset > offset)
                {
                    index = i;
                    break;
                }
            }
            Color color = Color.Black;
            if (index == 0 || index == fill.Stops.Count)
            {
                color = fill.Stops[index == 0 ? 0 : index - 1].Color;
            }
            else
            {
                color = CalculateColor(fill.Stops[index - 1].Offset, fill.Stops[index].Offset,
                    offset, fill.Stops[index - 1].Color, fill.Stops[index].Color);
            }
            fill.Stops.Insert(index, new GradientFillStop(color, offset));
            return index;
        }

        /// <summary>
        /// Linear interpolation, rearranged through factor. Offsets 0 and 1, offset 0.25 and red 0
        /// and 200 give factor -1/3 and r 50. offset must differ from offset2. Channels are
        /// truncated to bytes and alpha is always 255.
        /// </summary>
        public static Color CalculateColor(double offset1, double offset2, double offset, Color color1, Color color2)
        {
            double factor = (offset1 - offset) / (offset2 - offset);
            double r = (color1.R - factor * color2.R) / (1.0 - factor);
            double g = (color1.G - factor * color2.G) / (1.0 - factor);
            double b = (color1.B - factor * color2.B) / (1.0 - factor);
            return Color.FromArgb(255, (byte)r, (byte)g, (byte)b);
        }

        public static double CalculateOffset(Vector2D point, Vector2D startPoint, Vector2D endPoint)
        {
            var projection = point.GetProjection(startPoint, endPoint);
            var projectionLength = (projection - startPoint).Length;
            var pointLength = (projection - endPoint).Length;
            var wholeLength = (endPoint - startPoint).Length;
            // A projection past either end makes the two distances add up to more than the segment
            // length, and the offset then snaps to the nearer end. With start (0,0) and end
            // (10,0), point (3,5) gives 0.3 and point (-2,1) gives 0.
            if (projectionLength + pointLength > wholeLength + 1e-9)
            {
                if (projectionLength < pointLength) return 0.0;
                return 1.0;
            }
            return projectionLength / wholeLength;
        }

        public static double ClampOffset(Vector2D point, Vector2D startPoint, Vector2D endPoint, GradientFillBase fill, int stopIndex)
        {
            var offset = CalculateOffset(point, startPoint, endPoint);
            // Keeps a dragged stop 0.01 inside its neighbours. With neighbours at 0.2 and 0.6 it
            // stays within 0.21..0.59. The first and last stops are bounded by 0 and 1 instead.
            var left = stopIndex > 0 ? fill.Stops[stopIndex - 1].Offset + 0.01 : 0.0;
            var right = stopIndex < fill.Stops.Count - 1 ? fill.Stops[stopIndex + 1].Offset - 0.01 : 1.0;
            return MathUtilities.Clamp(offset, left, right);
        }
    }
}
