/*
 * Draws the temporary on-screen helpers of a drawing view: zoom and angle readouts, size and
 * position readouts, dimension lines with arrowheads, snap hints, lassos, selection outlines and
 * small command icons. Most readout methods take model coordinates and convert them with the view
 * model's ToView before drawing. The icon, lasso, DrawDimLine and DrawText helpers draw in
 * whatever coordinates they are given. Every label goes through DrawText, which draws white text
 * on a dark box, and numeric readouts go through FormatDouble, which picks the number of decimals
 * from the value's size. The class keeps no changing state; its pens and fills are shared static
 * read-only instances.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public static class AdornerPainter
    {
        /// <summary>
        /// Label text is drawn white over a black box with alpha 192, so it stays readable over any
        /// drawing content. The lasso fill has alpha 30, so the area it covers shows through.
        /// </summary>
        static readonly FillPattern textBackFill = new SolidFill(Color.FromArgb(192, 0, 0, 0));
        static readonly FillPattern textFill = FillPattern.White;
        static readonly FillPattern lassoFill = new SolidFill(Color.FromArgb(30, 0, 0, 255));
        static readonly Pen lassoPen = new Pen(new SolidFill(Color.Blue), 1, LinePattern.Dash, 0, StrokeCap.Round, StrokeJoin.Round);
        static readonly Pen linePen = new Pen(new SolidFill(Color.DarkGray), 1, LinePattern.Dash, 0, StrokeCap.Round, StrokeJoin.Round);
        static readonly Pen linePen1 = new Pen(new SolidFill(Color.DarkGray), 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
        static readonly Pen snapLinePen = new Pen(new SolidFill(Color.BlueViolet), 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
        static readonly Pen selectPen = new Pen(new SolidFill(Color.Red), 1, LinePattern.Dash, 0, StrokeCap.Round, StrokeJoin.Round);
        static readonly Pen selectionHighlightPen = new Pen(FillPattern.Green, 2);

        /// <summary>
        /// The readout is centred in the client area. It shows the current zoom as a percentage
        /// only in Scale mode; in every other mode it shows the fixed text. The custom format
        /// "###%" multiplies by 100, so a display scale of 1.5 prints as "150%".
        /// </summary>
        public static void DrawZoom(DrawingViewModel viewModel, ZoomMode proposedZoomMode, IDrawingContext context)
        {
            // Multiplying by AdornerScale makes the font follow the view's adorner scaling instead
            // of the drawing zoom.
            var font = new Font("Arial", 20 * viewModel.DrawingView.AdornerScale, false, false, false, false);
            string text = "Whole page";
            Vector2D center = viewModel.ClientSize / 2;
            if (proposedZoomMode == ZoomMode.Scale)
            {
                var dispScale = viewModel.ToDisplayZoomScale(viewModel.Zoom.Scale);
                text = dispScale.ToString("###%");
            }
            DrawText(context, center, text, font);
        }

        /// <summary>
        /// Draws the two arms of a rotation around pivot, plus a label giving the swept angle in
        /// whole degrees. When snap is non-zero, the relative angle is rounded to a multiple of
        /// snap. Both snap and the angle are in radians.
        /// </summary>
        public static void DrawAngle(IDrawingContext context, DrawingViewModel viewModel, Vector2D pivot, Vector2D startPoint, Vector2D currentPoint, double snap)
        {
            var font = new Font("Arial", 12 * viewModel.DrawingView.AdornerScale, false, false, false, false);
            // Both directions are measured from the points toward the pivot, so their difference
            // is the angle swept from startPoint to currentPoint.
            var curAngle = (pivot - currentPoint).Angle;
            var curArc = (pivot - startPoint).Angle;
            var relativeAngle = curArc - curAngle;
            // Example: with snap = π/12 (15°) and relativeAngle = 0.3 rad, 0.3 / 0.2618 ≈ 1.15
            // rounds to 1, giving 0.2618 rad. A snap of 0 turns rounding off and avoids a division
            // by zero.
            double snapRelativeAngle = snap != 0 ? snap * Math.Round(relativeAngle / snap) : relativeAngle;
            string text = FormatDouble(GeometryUtilities.ConvertToDegrees(-snapRelativeAngle), false, 4) + "°";
            // curArc + π points from the pivot toward startPoint, so subtracting the snapped angle
            // gives the snapped direction of the current arm. Keeping the length of currentPoint −
            // pivot means the drawn arm only swings to the snapped angle and does not change
            // length.
            var snapCurPt = pivot + Vector2D.FromPolar((currentPoint - pivot).Length, curArc + Math.PI - snapRelativeAngle);
            context.DrawLine(pivot, startPoint, linePen);
            context.DrawLine(pivot, snapCurPt, linePen);
            // The label sits 40 view units from the pivot along the bisector of the swept angle.
            DrawText(context, pivot + Vector2D.FromPolar(40, curArc + Math.PI - snapRelativeAngle / 2), text, font);
        }

        /// <summary>
        /// The rectangle overload works in view space after ToView. The width dimension runs 20
        /// units above the top edge and the height dimension 20 units left of the left edge. Short
        /// ticks from 10 to 30 units out mark the edge ends, and the labels sit 50 units out. The
        /// labels show the model size times scale, not the on-screen size.
        /// </summary>
        public static void DrawSize(IDrawingContext context, DrawingViewModel viewModel, MeasureUnit unit, double scale, Rectangle2D bounds)
        {
            var font = new Font("Arial", 12 * viewModel.DrawingView.AdornerScale, false, false, false, false);
            var rc = viewModel.ToView(bounds);
            context.DrawRectangle(rc.Location, rc.Size, 0, null, linePen);
            DrawDimLine(context, rc.TopLeft - new Vector2D(0, 20), rc.TopRight - new Vector2D(0, 20));
            DrawDimLine(context, rc.BottomLeft - new Vector2D(20, 0), rc.TopLeft - new Vector2D(20, 0));
            context.DrawLine(rc.TopLeft - new Vector2D(30, 0), rc.TopLeft - new Vector2D(10, 0), linePen1);
            context.DrawLine(rc.BottomLeft - new Vector2D(30, 0), rc.BottomLeft - new Vector2D(10, 0), linePen1);
            context.DrawLine(rc.TopLeft - new Vector2D(0, 30), rc.TopLeft - new Vector2D(0, 10), linePen1);
            context.DrawLine(rc.TopRight - new Vector2D(0, 30), rc.TopRight - new Vector2D(0, 10), linePen1);

            DrawText(context, rc.TopCenter - new Vector2D(0, 50), FormatDouble(bounds.Size.X * scale, unit), font);
            DrawText(context, rc.LeftCenter - new Vector2D(50, 0), FormatDouble(bounds.Size.Y * scale, unit), font);
        }

        /// <summary>
        /// Maps a point given as a fraction of the bounds' size plus an absolute offset into the
        /// rotated frame of the bounds, then into view space. The offset is added before the
        /// rotation and before ToView, so it is in model units and rotates with the shape. Example:
        /// size 200×100, relativePosition (0.5, 0), displacement (0, −50) and rotation 0 give
        /// Location + (100, −50). At 90°, the local (x, y) becomes (−y, x).
        /// </summary>
        private static Vector2D GetSizePos(DrawingViewModel viewModel, LogicalBounds bounds, Vector2D relativePosition, Vector2D absolutePositionDisplacement)
        {
            var x = bounds.Size.X * relativePosition.X + absolutePositionDisplacement.X;
            var y = bounds.Size.Y * relativePosition.Y + absolutePositionDisplacement.Y;
            var angle = bounds.Rotation * Math.PI / 180;
            var cos = Math.Cos(angle);
            var sin = Math.Sin(angle);
            return viewModel.ToView(new Vector2D(bounds.Location.X + x * cos - y * sin, bounds.Location.Y + x * sin + y * cos));
        }

        /// <summary>
        /// The rotated-bounds counterpart of the rectangle overload. The dimension lines and labels
        /// follow the shape's rotation through GetSizePos, and no extension ticks or outline are
        /// drawn.
        /// </summary>
        public static void DrawSize(IDrawingContext context, DrawingViewModel viewModel, MeasureUnit unit, double scale, LogicalBounds bounds)
        {
            var font = new Font("Arial", 12 * viewModel.DrawingView.AdornerScale, false, false, false, false);
            DrawDimLine(context, GetSizePos(viewModel, bounds, new Vector2D(0, 0), -new Vector2D(0, 20)), GetSizePos(viewModel, bounds, new Vector2D(1, 0), -new Vector2D(0, 20)));
            DrawText(context, GetSizePos(viewModel, bounds, new Vector2D(0.5, 0), -new Vector2D(0, 50)), FormatDouble(bounds.Size.X * scale, unit), font);
            DrawDimLine(context, GetSizePos(viewModel, bounds, new Vector2D(0, 0), -new Vector2D(20, 0)), GetSizePos(viewModel, bounds, new Vector2D(0, 1), -new Vector2D(20, 0)));
            DrawText(context, GetSizePos(viewModel, bounds, new Vector2D(0, 0.5), -new Vector2D(50, 0)), FormatDouble(bounds.Size.Y * scale, unit), font);

        }

        /// <summary>
        /// Shows the object's location. Two 60-unit lines run up and left from the top-left corner,
        /// with an arrow only at the corner end. The Y value is placed beside the vertical line and
        /// the X value above the horizontal one.
        /// </summary>
        public static void DrawObjectPosition(IDrawingContext context, DrawingViewModel viewModel, MeasureUnit unit, double scale, Rectangle2D bounds)
        {
            var font = new Font("Arial", 12 * viewModel.DrawingView.AdornerScale, false, false, false, false);
            var rc = viewModel.ToView(bounds);
            context.DrawRectangle(rc.Location, rc.Size, 0, null, linePen);
            DrawDimLine(context, rc.TopLeft, rc.TopLeft - new Vector2D(0, 60), true, false);
            DrawDimLine(context, rc.TopLeft, rc.TopLeft - new Vector2D(60, 0), true, false);
            DrawText(context, rc.TopLeft + new Vector2D(40, -50), FormatDouble(bounds.Location.Y * scale, unit), font);
            DrawText(context, rc.TopLeft + new Vector2D(-80, -30), FormatDouble(bounds.Location.X * scale, unit), font);
        }

        public static void DrawLineObjectDims(IDrawingContext context, DrawingViewModel viewModel, MeasureUnit unit, double scale, Vector2D startPoint, Vector2D endPoint)
        {
            var font = new Font("Arial", 12 * viewModel.DrawingView.AdornerScale, false, false, false, false);
            // phi is taken from the model-space segment and then reused for the view-space points,
            // both for the label direction and for the dimension offset.
            var phi = (endPoint - startPoint).Angle;
            var viewStart = viewModel.ToView(startPoint);
            var viewEnd = viewModel.ToView(endPoint);
            // Angles above π are shifted down by 2π, so the label shows the smaller unsigned angle
            // to the X axis. For example, 300° becomes −60° and prints as 60°.
            if (phi > Math.PI) phi -= 2 * Math.PI;
            string text = FormatDouble(Math.Abs(GeometryUtilities.ConvertToDegrees(phi)), false, 4) + "°";
            // The angle label is 40 units from the start point, along half the segment's angle,
            // between the X axis and the segment.
            DrawText(context, viewStart + Vector2D.FromPolar(40, phi / 2), text, font);

            // Offsets the dimension line 20 view units perpendicular to the segment.
            var sh = -Vector2D.FromPolar(20, phi + Math.PI / 2);
            DrawDimLine(context, viewStart + sh, viewEnd + sh);
            // The length label sits twice as far from the segment as the dimension line, on the
            // same side, at its midpoint.
            DrawText(context, (viewStart + viewEnd) / 2 + 2 * sh, FormatDouble((endPoint - startPoint).Length * scale, unit), font);

        }

        /// <summary>
        /// Draws the selection border of a rotated shape. The rotation, converted from degrees, and
        /// the translation to the view location are set as a transform, so the rectangle can be
        /// drawn from the local origin with its view-scaled size. EndTransform must follow
        /// StartTransform to restore the context for later drawing.
        /// </summary>
        public static void DrawBorder(IDrawingContext context, DrawingViewModel viewModel, LogicalBounds bounds)
        {
            context.StartTransform(AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(bounds.Rotation)) * AffineTransform.CreateTranslateTransform(viewModel.ToView(bounds.Location)));
            context.DrawRectangle(Vector2D.Empty, viewModel.SizeToView(bounds.Size), 0, null, selectPen);
            context.EndTransform();
        }

        /// <summary>
        /// angle points from endPoint toward startPoint. Each arrowhead is two 15-unit strokes at
        /// ±π/16 (11.25°) around the line, drawn back along the line from its end point, so the
        /// heads point outward. Without a pen, the solid dark-gray pen is used.
        /// </summary>
        public static void DrawDimLine(IDrawingContext context, Vector2D startPoint, Vector2D endPoint, bool startArrow = true, bool endArrow = true, Pen pen = null)
        {
            pen = pen ?? linePen1;
            context.DrawLine(startPoint, endPoint, pen);
            var angle = (startPoint - endPoint).Angle;
            if (startArrow)
            {
                context.DrawLine(startPoint, startPoint + Vector2D.FromPolar(15, angle + Math.PI + Math.PI / 16), pen);
                context.DrawLine(startPoint, startPoint + Vector2D.FromPolar(15, angle + Math.PI - Math.PI / 16), pen);
            }
            if (endArrow)
            {
                context.DrawLine(endPoint, endPoint + Vector2D.FromPolar(15, angle + Math.PI / 16), pen);
                context.DrawLine(endPoint, endPoint + Vector2D.FromPolar(15, angle - Math.PI / 16), pen);
            }
        }

        /// <summary>
        /// The background box is the measured text size grown by 20 in each dimension and centred
        /// on the same point, which gives 10 units of padding on each side. Example: text measuring
        /// 60×14 at center (100, 100) gets a box of 80×34 starting at (60, 83). A null font falls
        /// back to an unscaled 20-point Arial.
        /// </summary>
        public static void DrawText(IDrawingContext context, Vector2D center, string text, Font font)
        {
            if (font == null) font = new Font("Arial", 20, false, false, false, false);
            var size = context.MeasureText(text, font, null);
            var pos = center - size / 2;
            var ds = size + new Vector2D(20, 20);
            var sp = center - ds / 2;
            context.DrawRectangle(sp, ds, 5, textBackFill, null);

            context.DrawText(text, pos, TextAlign.Center, font, textFill);
        }

        /// <summary>
        /// A null snapData draws nothing. Hint segments get arrowheads at both ends, and other snap
        /// segments are drawn as plain lines in the snap colour.
        /// </summary>
        public static void DrawSnapHints(IDrawingContext context, DrawingViewModel viewModel, SnapData snapData)
        {
            if (snapData != null)
            {
                foreach (var snapSegment in snapData.SnapSegments)
                {
                    var start = viewModel.ToView(snapSegment.Start);
                    var end = viewModel.ToView(snapSegment.End);
                    AdornerPainter.DrawDimLine(context, start, end, snapSegment.IsHint, snapSegment.IsHint, snapLinePen);
                }
            }
        }

        /// <summary>
        /// The bounds are drawn as given, with no ToView conversion, so they must already be in
        /// view coordinates.
        /// </summary>
        public static void DrawLasso(Rectangle2D bounds, IDrawingContext context)
        {
            context.DrawRectangle(bounds.Location, bounds.Size, 0, lassoFill, lassoPen);
        }

        public static void DrawLasso(DrawingGeometry geometry, IDrawingContext context)
        {
            context.DrawGeometry(geometry, lassoFill, lassoPen);
        }

        /// <summary>
        /// Converts the value from the default unit into the requested unit, formats it with up to
        /// four decimals, and appends the unit's short name.
        /// </summary>
        public static string FormatDouble(double value, MeasureUnit unit)
        {
            return FormatDouble(MeasureUnit.ConvertTo(MeasureUnit.DefaultUnit, unit, value), true, 4) + unit.ShortName;
        }

        private static int ClampDouble(int value, int min, int max) => Math.Min(Math.Max(value, min), max);

        /// <summary>
        /// The number of optional decimals shrinks as the value grows: signs = clamp(3 −
        /// floor(log10(|v| + 0.0001)), 0, max). For 123.4, log10 ≈ 2.09, so signs = 1 and the
        /// result is "123.4". For 0.05, signs = 5, clamped to 4, which prints "0.05". The added
        /// 0.0001 keeps log10 defined at zero. With supportFraction false the value is rounded to
        /// an integer. string.Format uses the current culture's decimal separator.
        /// </summary>
        private static string FormatDouble(double value, bool supportFraction = true, int maxDecimalDigits = 4)
        {
            int signs = ClampDouble((int)(-Math.Floor(Math.Log10(Math.Abs(value) + 0.0001))) + 3, 0, maxDecimalDigits);
            string fmt = "{0:0}";
            if (supportFraction)
            {
                fmt = "{0:0." + new string('#', signs) + "}";
            }
            return string.Format(fmt, value);
        }

        /// <summary>
        /// Draws an X made of the two diagonals of a square with side 2·radius around center.
        /// </summary>
        public static void DrawCrossIcon(IDrawingContext context, Vector2D center, double radius = 10, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            context.DrawLine(center - new Vector2D(radius, radius), center + new Vector2D(radius, radius), pen);
            context.DrawLine(center - new Vector2D(radius, -radius), center + new Vector2D(radius, -radius), pen);
        }

        /// <summary>
        /// Draws a tick mark from two strokes that meet at (−0.3·radius, +radius) relative to
        /// center.
        /// </summary>
        public static void DrawAcceptIcon(IDrawingContext context, Vector2D center, double radius = 10, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            context.DrawLine(center + new Vector2D(-radius * 0.3, radius), center + new Vector2D(-radius, 0), pen);
            context.DrawLine(center + new Vector2D(-radius * 0.3, radius), center + new Vector2D(radius, -radius), pen);
        }

        /// <summary>
        /// angle and arrowAngle are in degrees. The shaft spans 2·radius through center, and the
        /// two barbs start at the tip pt2 and point back at 180 ± arrowAngle from the shaft
        /// direction.
        /// </summary>
        public static void DrawArrowIcon(IDrawingContext context, Vector2D center, double radius = 10, double arrowLenght = 5, double angle = 0, double arrowAngle = 30, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            var pt1 = center - Vector2D.FromPolar(radius, angle.ConvertToRadians());
            var pt2 = center + Vector2D.FromPolar(radius, angle.ConvertToRadians());
            var pt1c = pt2 + Vector2D.FromPolar(arrowLenght, (angle + 180 + arrowAngle).ConvertToRadians());
            var pt2c = pt2 + Vector2D.FromPolar(arrowLenght, (angle + 180 - arrowAngle).ConvertToRadians());
            context.DrawLine(pt1, pt2, pen);
            context.DrawLine(pt2, pt1c, pen);
            context.DrawLine(pt2, pt2c, pen);
        }

        /// <summary>
        /// Draws three circles of radius pointRadius stacked vertically, each radius − pointRadius
        /// apart, so the outer circles touch the icon radius. With radius 10 and pointRadius 3, the
        /// centres sit at −7, 0 and +7.
        /// </summary>
        public static void DrawMenuIcon(IDrawingContext context, Vector2D center, double radius = 10, double pointRadius = 3, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            var pr = new Vector2D(pointRadius);
            var h = new Vector2D(0, radius - pointRadius);
            context.DrawEllipse(center - pr, 2 * pr, null, pen);
            context.DrawEllipse(center - pr - h, 2 * pr, null, pen);
            context.DrawEllipse(center - pr + h, 2 * pr, null, pen);
        }

        /// <summary>
        /// Draws an arc from the point at −90° to the leftmost point of the circle, with the
        /// large-arc flag set and a clockwise sweep. The arrowhead at the arc's end is tilted by
        /// −15° from the 90 ± arrowAngle directions.
        /// </summary>
        public static void DrawRotateIcon(IDrawingContext context, Vector2D center, double radius = 10, double arrowLenght = 5, double angle = 0, double arrowAngle = 30, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            var pt1 = center + Vector2D.FromPolar(radius, (-90d).ConvertToRadians());
            var pt2 = center - new Vector2D(radius, 0);
            var dg = new DrawingPathGeometry(pt1, false, false);
            dg.AddArc(new Vector2D(radius, radius), 0, true, DrawingSweepDirection.Clockwise, pt2);
            context.DrawGeometry(dg, null, pen);
            var pt2c = pt2;
            var pt1c = pt2c + Vector2D.FromPolar(arrowLenght, (90 + arrowAngle - 15).ConvertToRadians());
            var pt2cc = pt2c + Vector2D.FromPolar(arrowLenght, (90 - arrowAngle - 15).ConvertToRadians());
            context.DrawLine(pt2c, pt1c, pen);
            context.DrawLine(pt2c, pt2cc, pen);
        }

        /// <summary>
        /// Draws a square of side 2·radius − delta at the top-left, plus two lines from the
        /// opposite corner that form the visible edges of a second, offset square. With radius 10
        /// and delta 2, the square spans −10..8 and the lines run from (10, 10).
        /// </summary>
        public static void DrawCopyIcon(IDrawingContext context, Vector2D center, double radius = 10, double delta = 2, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            var pt1 = center - new Vector2D(radius, radius);
            var pt2 = center + new Vector2D(radius, radius);
            context.DrawRectangle(pt1, new Vector2D(radius * 2 - delta), 0, null, pen);
            context.DrawLine(pt2, pt2 - new Vector2D(radius * 2 - delta, 0), pen);
            context.DrawLine(pt2, pt2 - new Vector2D(0, radius * 2 - delta), pen);
        }

        /// <summary>
        /// Draws a cross with an arrowhead at each of its four ends, at 0°, 90°, 180° and 270°.
        /// Each head points back toward center.
        /// </summary>
        public static void DrawMoveIcon(IDrawingContext context, Vector2D center, double radius = 10, double arrowLenght = 5, double arrowAngle = 30, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            context.DrawLine(center - Vector2D.FromPolar(radius, 0d.ConvertToRadians()), center + Vector2D.FromPolar(radius, 0d.ConvertToRadians()), pen);
            context.DrawLine(center - Vector2D.FromPolar(radius, 90d.ConvertToRadians()), center + Vector2D.FromPolar(radius, 90d.ConvertToRadians()), pen);
            for (int i = 0; i < 4; i++)
            {
                int angle = 90 * i;
                var pt1 = center + Vector2D.FromPolar(radius, ((double)angle).ConvertToRadians());
                var pt1c = pt1 + Vector2D.FromPolar(arrowLenght, (angle + 180 + arrowAngle).ConvertToRadians());
                var pt2c = pt1 + Vector2D.FromPolar(arrowLenght, (angle + 180 - arrowAngle).ConvertToRadians());
                context.DrawLine(pt1, pt1c, pen);
                context.DrawLine(pt1, pt2c, pen);
            }
        }

        /// <summary>
        /// Draws two 130° arcs, starting half a turn apart from angle, each ending in an arrowhead.
        /// Together they form the paired arrows of the icon.
        /// </summary>
        public static void DrawReplaceIcon(IDrawingContext context, Vector2D center, double radius = 10, double arrowLenght = 5, double angle = 0, double arrowAngle = 30, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            for (int i = 0; i < 2; i++)
            {
                double rangle = i * 180 + angle;
                var pt1 = center + Vector2D.FromPolar(radius, rangle.ConvertToRadians());
                var pt2 = center + Vector2D.FromPolar(radius, (rangle + 130).ConvertToRadians());
                var dg = new DrawingPathGeometry(pt1, false, false);
                dg.AddArc(new Vector2D(radius, radius), 0, false, DrawingSweepDirection.Clockwise, pt2);
                context.DrawGeometry(dg, null, pen);
                var pt2c = pt2;
                var pt1c = pt2c + Vector2D.FromPolar(arrowLenght, (rangle + arrowAngle + 15).ConvertToRadians());
                var pt2cc = pt2c + Vector2D.FromPolar(arrowLenght, (rangle - arrowAngle + 15).ConvertToRadians());
                context.DrawLine(pt2c, pt1c, pen);
                context.DrawLine(pt2c, pt2cc, pen);
            }
        }

        /// <summary>
        /// Draws a T shape. The stem is height long, centred on center, and the crossbar at the top
        /// is 2·height/2.5 wide, which is 14.4 for the default 18.
        /// </summary>
        public static void DrawTextIcon(IDrawingContext context, Vector2D center, double height = 18, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            var pt1 = center - new Vector2D(0, height / 2);
            var pt2 = center + new Vector2D(0, height / 2);
            var pt1b = pt1 - new Vector2D(height / 2.5, 0);
            var pt1e = pt1 + new Vector2D(height / 2.5, 0);

            context.DrawLine(pt1, pt2, pen);
            context.DrawLine(pt1b, pt1e, pen);
        }

        public static void DrawSelectionHighlight(IDrawingContext context, IEnumerable<IDrawingElement> selection, DrawingViewModel viewModel)
        {
            foreach (var item in selection)
            {
                DrawSelectionHighlight(context, item, viewModel);
            }
        }

        /// <summary>
        /// The outline is the element's axis-aligned bounding box in view space, so rotated shapes
        /// get a box that encloses them.
        /// </summary>
        public static void DrawSelectionHighlight(IDrawingContext context, IDrawingElement shape, DrawingViewModel viewModel)
        {
            var rc = viewModel.ToView(shape.GetBoundingBox());
            context.DrawRectangle(rc.Location, rc.Size, 0, null, selectionHighlightPen);
        }
    }
}
