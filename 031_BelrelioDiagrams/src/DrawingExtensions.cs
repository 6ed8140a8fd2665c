/*
 * Extension methods that paint a VisualElement's figures on an IDrawingContext. Each shape
 * overload either reads the element's own fill through GetFill or uses the fill passed in, and
 * strokes with element.GetPen(). The centre-based and diamond helpers turn their arguments into a
 * box or a point list and hand it to the plain ellipse and polygon methods. The line helpers pass
 * only a pen or stroke, never a fill. The context helpers open a rotated frame with
 * StartTransform, which the caller must close with EndTransform, as DrawCentralText does.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Painting helpers for shapes: each figure is filled with the shape's Fill (when it has one,
    /// else with the fill given) and outlined with its pen.
    /// </summary>
    public static class DrawingExtensions
    {
        /// <summary>
        /// Returns null for an element that does not implement ISupportFill. Otherwise it returns
        /// whatever Fill that element reports.
        /// </summary>
        private static FillPattern GetFill(VisualElement element)
        {
            return (element as ISupportFill)?.Fill;
        }

        #region Shapes
        /// <summary>
        /// Uses the element's own fill; the corner radius defaults to 0.
        /// </summary>
        public static void DrawRectangle(this VisualElement element, IDrawingContext context, Vector2D location, Vector2D size, double cornerRadius = 0)
        {
            context.DrawRectangle(location, size, cornerRadius, GetFill(element), element.GetPen());
        }

        /// <summary>
        /// The fill argument replaces the element's fill even when it is null; only the pen still
        /// comes from the element.
        /// </summary>
        public static void DrawRectangle(this VisualElement element, IDrawingContext context, Vector2D location, Vector2D size, FillPattern fill, double cornerRadius = 0)
        {
            context.DrawRectangle(location, size, cornerRadius, fill, element.GetPen());
        }

        public static void DrawEllipse(this VisualElement element, IDrawingContext context, Vector2D location, Vector2D size)
        {
            context.DrawEllipse(location, size, GetFill(element), element.GetPen());
        }

        public static void DrawEllipse(this VisualElement element, IDrawingContext context, Vector2D location, Vector2D size, FillPattern fill)
        {
            context.DrawEllipse(location, size, fill, element.GetPen());
        }

        /// <summary>
        /// Turns centre and half-axes into the box that DrawEllipse expects. For example, center
        /// (10, 20) and radius (4, 3) give location (6, 17) and size (8, 6).
        /// </summary>
        public static void DrawEllipseByCenter(this VisualElement element, IDrawingContext context, Vector2D center, Vector2D radius)
        {
            element.DrawEllipse(context, center - radius, radius * 2);
        }

        public static void DrawEllipseByCenter(this VisualElement element, IDrawingContext context, Vector2D center, Vector2D radius, FillPattern fill)
        {
            element.DrawEllipse(context, center - radius, radius * 2, fill);
        }

        /// <summary>
        /// A circle is an ellipse whose two radii are equal, so it shares the ellipse path,
        /// including the element's fill.
        /// </summary>
        public static void DrawCircleByCenter(this VisualElement element, IDrawingContext context, Vector2D center, double radius)
        {
            element.DrawEllipseByCenter(context, center, new Vector2D(radius, radius));
        }

        public static void DrawCircleByCenter(this VisualElement element, IDrawingContext context, Vector2D center, double radius, FillPattern fill)
        {
            element.DrawEllipseByCenter(context, center, new Vector2D(radius, radius), fill);
        }

        /// <summary>
        /// The rhombus with its corners on the middles of the rectangle's sides.
        /// </summary>
        public static void DrawDiamond(this VisualElement element, IDrawingContext context, Vector2D location, Vector2D size)
        {
            element.DrawDiamond(context, location, size, GetFill(element));
        }

        /// <summary>
        /// Each corner is location plus size scaled per axis. For example, location (0, 0) and size
        /// (40, 20) give (20, 0), (40, 10), (20, 20) and (0, 10).
        /// </summary>
        public static void DrawDiamond(this VisualElement element, IDrawingContext context, Vector2D location, Vector2D size, FillPattern fill)
        {
            element.DrawPolygon(context, new[]
            {
                location + size.MultiplyComponents(new Vector2D(0.5, 0)),
                location + size.MultiplyComponents(new Vector2D(1, 0.5)),
                location + size.MultiplyComponents(new Vector2D(0.5, 1)),
                location + size.MultiplyComponents(new Vector2D(0, 0.5))
            }, fill);
        }

        public static void DrawPolygon(this VisualElement element, IDrawingContext context, IEnumerable<Vector2D> points)
        {
            context.DrawPolygon(points, GetFill(element), element.GetPen());
        }

        public static void DrawPolygon(this VisualElement element, IDrawingContext context, IEnumerable<Vector2D> points, FillPattern fill)
        {
            context.DrawPolygon(points, fill, element.GetPen());
        }

        /// <summary>
        /// The params overload lets callers list points inline; it takes the same path as the
        /// IEnumerable overload.
        /// </summary>
        public static void DrawPolygon(this VisualElement element, IDrawingContext context, params Vector2D[] points)
        {
            context.DrawPolygon(points, GetFill(element), element.GetPen());
        }

        /// <summary>
        /// The fill comes before the points here because a params array must be the last parameter.
        /// </summary>
        public static void DrawPolygon(this VisualElement element, IDrawingContext context, FillPattern fill, params Vector2D[] points)
        {
            context.DrawPolygon(points, fill, element.GetPen());
        }

        public static void DrawGeometry(this VisualElement element, IDrawingContext context, DrawingGeometry geometry)
        {
            context.DrawGeometry(geometry, GetFill(element), element.GetPen());
        }

        public static void DrawGeometry(this VisualElement element, IDrawingContext context, DrawingGeometry geometry, FillPattern fill)
        {
            context.DrawGeometry(geometry, fill, element.GetPen());
        }
        #endregion // Shapes

        #region Lines
        /// <summary>
        /// A single segment drawn with the element's pen and no fill argument.
        /// </summary>
        public static void DrawLine(this VisualElement element, IDrawingContext context, Vector2D start, Vector2D end)
        {
            context.DrawLine(start, end, element.GetPen());
        }

        public static void DrawPolyLine(this VisualElement element, IDrawingContext context, params Vector2D[] points)
        {
            context.DrawPolyline(points, element.GetPen());
        }

        public static void DrawPolyLine(this VisualElement element, IDrawingContext context, IEnumerable<Vector2D> points)
        {
            context.DrawPolyline(points, element.GetPen());
        }

        /// <summary>
        /// An outline through the points back to the first one, not filled.
        /// </summary>
        public static void DrawClosedPolyLine(this VisualElement element, IDrawingContext context, IEnumerable<Vector2D> points)
        {
            // Copying into a list reads the enumerable once and allows the first point to be
            // appended without changing the caller's sequence.
            var list = points.ToList();
            // With no points, nothing is appended and an empty list is still passed to
            // DrawPolyline.
            if (list.Count > 0)
                list.Add(list[0]);
            // Because the first point is repeated at the end, DrawPolyline strokes the last edge
            // back to the start. For example, A, B, C becomes A, B, C, A.
            context.DrawPolyline(list, element.GetPen());
        }

        public static void DrawQuadraticBezier(this VisualElement element, IDrawingContext context, Vector2D start, Vector2D control, Vector2D end)
        {
            // The path starts at start; the single quadratic segment then runs through the control
            // point to end.
            var geometry = new DrawingPathGeometry(start, false, false);
            geometry.AddQuadraticBezier(control, end);
            // The curve is handed over with a null fill and the element's pen.
            context.DrawGeometry(geometry, null, element.GetPen());
        }

        /// <summary>
        /// This overload strokes with the pen argument, not with element.GetPen().
        /// </summary>
        public static void DrawArc(this VisualElement element, IDrawingContext context, Vector2D start, Vector2D end, double rotationAngle, bool isLargeArc, double radiusX, double radiusY, DrawingSweepDirection sweepDirection, Pen pen)
        {
            var geometry = new DrawingPathGeometry(start, false, false);
            // The radii are packed into one Vector2D. The arc runs from the path's start point to
            // end, and rotationAngle, isLargeArc and sweepDirection select which of the possible
            // arcs is taken.
            geometry.AddArc(new Vector2D(radiusX, radiusY), rotationAngle, isLargeArc, sweepDirection, end);
            context.DrawGeometry(geometry, null, pen);
        }

        /// <summary>
        /// The cap at a line's end, turned by angle in degrees, filled with the stroke.
        /// </summary>
        public static void DrawLineCap(this VisualElement element, IDrawingContext context, LineCap cap, Vector2D point, double angle)
        {
            // A null cap draws nothing. Otherwise the cap paints itself with the element's Stroke
            // and StrokeWidth, not with GetPen().
            if (cap != null)
                cap.Draw(context, point, angle, element.Stroke, element.StrokeWidth);
        }
        #endregion // Lines

        #region Context
        /// <summary>
        /// Starts a transform into a rotated frame: rotation in degrees about location.
        /// </summary>
        public static void BeginTransformGroup(this IDrawingContext context, Vector2D location, double rotation)
        {
            // The angle is converted from degrees to radians, and the rotation is combined with a
            // translation to location. The resulting frame stays in effect until the matching
            // EndTransform.
            context.StartTransform(AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(rotation)) * AffineTransform.CreateTranslateTransform(location));
        }

        /// <summary>
        /// A text centred on a point and turned by angle in degrees about it.
        /// </summary>
        public static void DrawCentralText(this IDrawingContext context, string text, double angle, Vector2D center, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
        {
            // Returning before BeginTransformGroup means no EndTransform is needed when there is
            // nothing to draw.
            if (string.IsNullOrEmpty(text))
                return;
            context.BeginTransformGroup(center, angle);
            // Drawing at Vector2D.Empty places the text at the origin of the rotated frame, which
            // is center.
            context.DrawText(text, Vector2D.Empty, textAlign, new Vector2D(0.5, 0.5), font, textFill, textBackground, textFormat);
            // Closes the frame opened above, so later drawing on the context is not rotated or
            // shifted.
            context.EndTransform();
        }
        #endregion // Context
    }
}
