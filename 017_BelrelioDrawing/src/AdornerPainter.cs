/*
 * Static painter for the standard visuals adorners use: dimension lines with arrowheads, size,
 * position, angle and zoom readouts, selection frames, lasso, snap hints and small button icons.
 * Methods take an IDrawingContext and, where model values are involved, a DrawingViewModel. Its
 * ToView maps model coordinates to view coordinates, and its DrawingView.AdornerScale sizes the
 * fonts. Readouts are built from DrawDimLine and DrawText, and numeric labels go through
 * FormatDouble. Pens and fills are static instances created once and shared by all calls.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Drawing
{
    /// <summary>
    /// класс для рисования стандартных элементов адорнеров
    /// </summary>
    public static class AdornerPainter
    {
        #region Fields

        /// <summary>
        /// Black at alpha 192 of 255, so the label box behind readout text stays partly
        /// see-through.
        /// </summary>
        private static readonly FillPattern textBackFill = new SolidFill(Color.FromArgb(192, 0, 0, 0));
        private static readonly FillPattern textFill = FillPattern.White;
        /// <summary>
        /// Blue at alpha 30 for a faint lasso interior; the lasso outline uses the opaque dashed
        /// blue pen below.
        /// </summary>
        private static readonly FillPattern lassoFill = new SolidFill(Color.FromArgb(30, 0, 0, 255));
        private static readonly Pen lassoPen = new Pen(new SolidFill(Color.FromArgb(255, 0, 0, 255)), 1.0, LinePattern.Dash);
        /// <summary>
        /// Dashed gray pen for outline rectangles and angle legs; linePen1 is the solid variant
        /// used by default for dimension lines and extension ticks.
        /// </summary>
        private static readonly Pen linePen = new Pen(new SolidFill(Color.DarkGray), 1, LinePattern.Dash);
        private static readonly Pen linePen1 = new Pen(new SolidFill(Color.DarkGray), 1, LinePattern.Solid);
        private static readonly Pen snapLinePen = new Pen(new SolidFill(Color.BlueViolet), 1, LinePattern.Solid);
        /// <summary>
        /// Red dashed pen for the rotated element frame in DrawBorder; the green width-2 pen below
        /// outlines whole selections in DrawSelectionHighlight.
        /// </summary>
        private static readonly Pen selectPen = new Pen(new SolidFill(Color.Red), 1, LinePattern.Dash);
	    private static readonly Pen selectionHighlightPen = new Pen(FillPattern.Green, 2);

        #endregion

        #region DimLines

        /// <summary>
        /// Рисует масштаб
        /// </summary>
        public static void DrawZoom(DrawingViewModel viewModel, ZoomMode proposedZoomMode, IDrawingContext context)
        {
            // Font grows with AdornerScale, so the label keeps its size relative to the other
            // adorners.
            var font = new Font("Arial", 20.0 * viewModel.DrawingView.AdornerScale);
            // Centre of the client area, where the label box is centred.
            var pos = viewModel.ClientSize / 2.0;
            string zoomString = "Whole page";
            // Modes other than Scale keep the fixed "Whole page" label. In Scale mode the scale
            // goes through ToDisplayZoomScale and is formatted as a percentage, e.g. 1.5 becomes
            // "150%".
            if (proposedZoomMode == ZoomMode.Scale)
            {
                double displayZoom = viewModel.ToDisplayZoomScale(viewModel.Zoom.Scale);
                zoomString = displayZoom.ToString("###%");
            }
            DrawText(context, pos, zoomString, font);
        }

        /// <summary>
        /// Рисует угол в процессе построения.
        /// </summary>
        public static void DrawAngle(IDrawingContext context, DrawingViewModel viewModel, Vector2D pivot, Vector2D startPoint, Vector2D currentPoint, double snap)
        {
            var font = new Font("Arial", 12.0 * viewModel.DrawingView.AdornerScale);

            // Both angles are of vectors pointing from the cursor and from the start point back to
            // the pivot; adding π later turns them into directions from the pivot.
            double angle = (pivot - currentPoint).Angle;
            double startAngle = (pivot - startPoint).Angle;
            double delta = startAngle - angle;
            // With a nonzero snap the swept angle is rounded to the nearest multiple of it. With
            // snap π/12 (15°) and delta 0.3 rad, 0.3/0.2618 ≈ 1.15 rounds to 1, giving 0.2618 rad.
            // A snap of 0 leaves delta unchanged.
            double snapedDelta = (snap != 0) ? (snap * Math.Round(delta / snap)) : delta;

            // The label is the negated snapped delta in degrees. The false argument makes
            // FormatDouble round to whole degrees, so 15.4 shows as "15°".
            string s = AdornerPainter.FormatDouble(GeometryUtilities.ConvertToDegrees(-snapedDelta), false, 4) + "°";
            // The second leg is drawn at the snapped angle but at the cursor's actual distance
            // from the pivot, so while snapping it can point away from the cursor.
            Vector2D snapedCurrentPoint = pivot + Vector2D.FromPolar((currentPoint - pivot).Length, startAngle + Math.PI - snapedDelta);
            context.DrawLine(pivot, startPoint, linePen);
            context.DrawLine(pivot, snapedCurrentPoint, linePen);
            // The label sits 40 units from the pivot along the bisector between the start leg and
            // the snapped leg.
            DrawText(context, pivot + Vector2D.FromPolar(40, startAngle + Math.PI - snapedDelta / 2), s, font);
        }

        /// <summary>
        /// Рисует линии с габаритными размерами.
        /// </summary>
        public static void DrawSize(IDrawingContext context, DrawingViewModel viewModel, MeasureUnit unit, double scale, Rectangle2D bounds)
        {
            var font = new Font("Arial", 12.0 * viewModel.DrawingView.AdornerScale);

            // Offsets below are added after ToView, so the 20, 30 and 50 unit gaps stay the same
            // on screen at any zoom.
            var r = viewModel.ToView(bounds);
            context.DrawRectangle(r.Location, r.Size, 0.0, null, linePen);
            // The horizontal dimension runs 20 units toward negative Y from the top edge, and the
            // vertical dimension 20 units toward negative X from the left edge; both have arrows
            // at each end.
            DrawDimLine(context, r.TopLeft - new Vector2D(0, 20), r.TopRight - new Vector2D(0, 20), true, true);
            DrawDimLine(context, r.BottomLeft - new Vector2D(20, 0), r.TopLeft - new Vector2D(20, 0), true, true);
            // Extension ticks from 30 to 10 units outside each corner connect the dimension lines
            // to the rectangle.
            context.DrawLine(r.TopLeft - new Vector2D(30, 0), r.TopLeft - new Vector2D(10, 0), linePen1);
            context.DrawLine(r.BottomLeft - new Vector2D(30, 0), r.BottomLeft - new Vector2D(10, 0), linePen1);
            context.DrawLine(r.TopLeft - new Vector2D(0, 30), r.TopLeft - new Vector2D(0, 10), linePen1);
            context.DrawLine(r.TopRight - new Vector2D(0, 30), r.TopRight - new Vector2D(0, 10), linePen1);
            // Labels show the model size multiplied by scale, converted to the chosen unit by
            // FormatDouble(double, MeasureUnit).
            DrawText(context, r.TopCenter - new Vector2D(0, 50), FormatDouble(bounds.Size.X * scale, unit), font);
            DrawText(context, r.LeftCenter - new Vector2D(50, 0), FormatDouble(bounds.Size.Y * scale, unit), font);
        }

        /// <summary>
        /// Maps a point in the element's local frame to view coordinates. relativePosition is a
        /// fraction of bounds.Size, and the displacement is added in model units. The result is
        /// rotated by bounds.Rotation degrees about bounds.Location and then passed to ToView. For
        /// Size (100, 40), Rotation 90, relative (0.5, 0) and displacement (0, -50): x = 50, y =
        /// -50, cos 0, sin 1, giving Location + (50, 50).
        /// </summary>
        private static Vector2D GetSizePos(DrawingViewModel viewModel, LogicalBounds bounds,
            Vector2D relativePosition, Vector2D absolutePositionDisplacement)
        {
            double x = bounds.Size.X * relativePosition.X + absolutePositionDisplacement.X;
            double y = bounds.Size.Y * relativePosition.Y + absolutePositionDisplacement.Y;
            // Rotation is stored in degrees and converted to radians here.
            double angleRad = bounds.Rotation*Math.PI/180;
            double cos = Math.Cos(angleRad);
            double sin = Math.Sin(angleRad);
            return viewModel.ToView(new Vector2D(bounds.Location.X + x * cos - y * sin, bounds.Location.Y + x * sin + y * cos));
        }


        /// <summary>
        /// Рисует линии с габаритными размерами в случае поворота элемента.
        /// </summary>
        public static void DrawSize(IDrawingContext context, DrawingViewModel viewModel, MeasureUnit unit, double scale, LogicalBounds bounds)
        {
            var font = new Font("Arial", 12.0 * viewModel.DrawingView.AdornerScale);

            // Unlike the Rectangle2D overload, the 20 and 50 offsets pass through GetSizePos
            // before ToView. They are therefore in model units, scale with zoom and turn with the
            // element, and no outline rectangle or extension ticks are drawn.
            DrawDimLine(context, GetSizePos(viewModel, bounds, new Vector2D(0, 0), -new Vector2D(0, 20)), GetSizePos(viewModel, bounds, new Vector2D(1, 0), -new Vector2D(0, 20)), true, true);
            DrawText(context, GetSizePos(viewModel, bounds, new Vector2D(0.5, 0), -new Vector2D(0, 50)), FormatDouble(bounds.Size.X * scale, unit), font);
            // The vertical dimension runs along the element's local left edge, from relative (0,
            // 0) to (0, 1).
            DrawDimLine(context, GetSizePos(viewModel, bounds, new Vector2D(0, 0), -new Vector2D(20, 0)), GetSizePos(viewModel, bounds, new Vector2D(0, 1), -new Vector2D(20, 0)), true, true);
            DrawText(context, GetSizePos(viewModel, bounds, new Vector2D(0, 0.5), -new Vector2D(50, 0)), FormatDouble(bounds.Size.Y * scale, unit), font);
        }

        /// <summary>
        /// Рисует положение объекта.
        /// </summary>
        public static void DrawObjectPosition(IDrawingContext context, DrawingViewModel viewModel, MeasureUnit unit, double scale, Rectangle2D bounds)
        {
            var font = new Font("Arial", 12.0 * viewModel.DrawingView.AdornerScale);
            // Location.X and Location.Y are read from the model rectangle, while lines and labels
            // are placed around its view-space top-left corner.
            var r = viewModel.ToView(bounds);
            context.DrawRectangle(r.Location, r.Size, 0.0, null, linePen);
            // Two 60-unit lines leave the top-left corner toward negative Y and negative X, with
            // an arrow only at the corner end.
            DrawDimLine(context, r.TopLeft, r.TopLeft - new Vector2D(0, 60), true, false);
            DrawDimLine(context, r.TopLeft, r.TopLeft - new Vector2D(60, 0), true, false);
            // The Y coordinate label sits to the right of the vertical line; the X label sits
            // above and to the left of the horizontal line.
            DrawText(context, r.TopLeft + new Vector2D(40, -50), FormatDouble(bounds.Location.Y * scale, unit), font);
            DrawText(context, r.TopLeft + new Vector2D(-80, -30), FormatDouble(bounds.Location.X * scale, unit), font);
        }

        /// <summary>
        /// Рисует линейные размеры объекта.
        /// </summary>
        public static void DrawLineObjectDims(IDrawingContext context, DrawingViewModel viewModel, MeasureUnit unit, double scale, Vector2D startPoint, Vector2D endPoint)
        {
            var font = new Font("Arial", 12.0 * viewModel.DrawingView.AdornerScale);

            // The segment direction is taken in model space; the end points are then converted to
            // view space for drawing.
            double angle = (endPoint - startPoint).Angle;
            Vector2D p0 = viewModel.ToView(startPoint);
            Vector2D p2 = viewModel.ToView(endPoint);
            // Angles over π are shifted by −2π so the reading stays within 180°: an Angle of 3π/2
            // becomes −π/2 and is shown as 90°.
            if (angle > Math.PI)
            {
                angle -= 2 * Math.PI;
            }
            string s = FormatDouble(Math.Abs(GeometryUtilities.ConvertToDegrees(angle)), false, 4) + "°";
            // The angle label sits 40 units from the start point along half the segment angle,
            // between the X axis and the segment.
            DrawText(context, p0 + Vector2D.FromPolar(40, angle / 2), s, font);

            // Offset of 20 units perpendicular to the segment. The dimension line is drawn at one
            // offset, and the length label at twice that from the midpoint.
            Vector2D displacement = -Vector2D.FromPolar(20d, angle + Math.PI / 2.0);
            DrawDimLine(context, p0 + displacement, p2 + displacement, true, true);
            DrawText(context, (p0 + p2) / 2 + 2*displacement, FormatDouble((endPoint - startPoint).Length * scale, unit), font);
        }

        #endregion

        #region BorderDraw

        /// <summary>
        /// Рисует рамку выделения элемента
        /// </summary>
        public static void DrawBorder(IDrawingContext context, DrawingViewModel viewModel, LogicalBounds bounds)
        {
            // Rotation plus translation put the frame origin at the element's view location with
            // the element's rotation. A plain rectangle at Vector2D.Empty with the view-scaled
            // size then lines up with a rotated element. EndTransform must follow to restore the
            // context for later drawing.
            context.StartTransform(AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(bounds.Rotation)) * AffineTransform.CreateTranslateTransform(viewModel.ToView(bounds.Location)));
            context.DrawRectangle(Vector2D.Empty, viewModel.SizeToView(bounds.Size), 0, null, selectPen);
            context.EndTransform();
        }

        #endregion

        #region DimLine

        /// <summary>
        /// Рисует габаритный размер.
        /// </summary>
        public static void DrawDimLine(IDrawingContext context, Vector2D startPoint, Vector2D endPoint, bool startArrow = true, bool endArrow = true, Pen pen = null)
        {
            // A null pen falls back to the solid gray linePen1.
            pen = pen ?? linePen1;

            context.DrawLine(startPoint, endPoint, pen);
            // Direction from end to start. At the start point, angle + π points along the line
            // toward the end; at the end point, angle itself does. Each arrowhead therefore opens
            // inward.
            double angle = (startPoint - endPoint).Angle;
            if (startArrow)
            {
                // Each head is two 15-unit strokes at ±π/16 (0.25·π/4, about 11.25°) either side
                // of the line direction.
                context.DrawLine(startPoint, startPoint + Vector2D.FromPolar(15, angle + Math.PI + 0.25 * Math.PI / 4), pen);
                context.DrawLine(startPoint, startPoint + Vector2D.FromPolar(15, angle + Math.PI - 0.25 * Math.PI / 4), pen);
            }
            if (endArrow)
            {
                context.DrawLine(endPoint, endPoint + Vector2D.FromPolar(15, angle + 0.25 * Math.PI / 4), pen);
                context.DrawLine(endPoint, endPoint + Vector2D.FromPolar(15, angle - 0.25 * Math.PI / 4), pen);
            }
        }

        #endregion

        #region DrawText

        /// <summary>
        /// Рисует текст поверх всего на чёрном фоне (например, для размеров и.т.п.).
        /// </summary>
        public static void DrawText(IDrawingContext context, Vector2D center, string text, Font font)
        {
            // Without a font, a fixed Arial 20 is used that is not scaled by AdornerScale.
            if (font == null)
                font = new Font("Arial", 20);
            var textSize = context.MeasureText(text, font);
            // The text origin is the centre minus half the measured size, so text and box are both
            // centred on the given point.
            var textPos = center - textSize / 2;
            // The box is 20 units larger in each dimension than the text, leaving 10 units of
            // padding per side. It is drawn with corner radius 5 and no outline.
            var boxSize = textSize + new Vector2D(20, 20);
            var pos = center - boxSize / 2;
            context.DrawRectangle(pos, boxSize, 5, textBackFill, null);
            context.DrawText(text, textPos, TextAlign.Left, font, textFill);
        }

        #endregion

        #region Snap hints

        /// <summary>
        /// Рисует подсказки привязки в виде линейных размеров.
        /// </summary>
        public static void DrawSnapHints(IDrawingContext context, DrawingViewModel viewModel, SnapData snapData)
		{
			// Null snap data draws nothing.
			if (snapData == null) return;
			foreach (var modelSnapSegment in snapData.SnapSegments)
			{
				Vector2D start = viewModel.ToView(modelSnapSegment.Start);
				Vector2D end = viewModel.ToView(modelSnapSegment.End);
                // Arrowheads are drawn at both ends only for hint segments; other snap segments
                // are plain lines in the violet snap pen.
                DrawDimLine(context, start, end, modelSnapSegment.IsHint, modelSnapSegment.IsHint, snapLinePen);
            }
        }

        #endregion

        #region Lasso

        /// <summary>
        /// Bounds are drawn as given, without ToView, so the caller supplies context coordinates.
        /// </summary>
        public static void DrawLasso(Rectangle2D bounds, IDrawingContext context)
        {
            context.DrawRectangle(bounds.Location, bounds.Size, 0, lassoFill, lassoPen);
        }

		/// <summary>
		/// Uses the same fill and dashed outline as the rectangle overload, but for a free-form
		/// lasso geometry.
		/// </summary>
		public static void DrawLasso(DrawingGeometry geometry, IDrawingContext context)
		{
		    context.DrawGeometry(geometry, lassoFill, lassoPen);
		}

        #endregion

        #region Формат double

        /// <summary>
        /// Converts value from MeasureUnit.DefaultUnit into unit, formats it with up to 4 decimals
        /// and appends the unit's short name. Callers pass model lengths already multiplied by a
        /// scale.
        /// </summary>
        public static string FormatDouble(double value, MeasureUnit unit)
        {
            return FormatDouble(MeasureUnit.ConvertTo(MeasureUnit.DefaultUnit, unit, value), true, 4) + unit.ShortName;
        }

        /// <summary>
        /// Clamps an int into [min, max]; if min exceeds max, max is returned.
        /// </summary>
        private static int ClampDouble(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// Форматирует double с учётом следующего:
        /// - строит:
        /// -- 10.0 - как 10
        /// -- 10.1 - как 10.1
        /// -- 10.12 - как 10.12 (до 4 знаков после запятой - если точность параметра позволяет)
        /// </summary>
        /// <param name="value">Число.</param>
        /// <param name="supportFraction">Если true - поддерживать знаки после запятой, иначе - выводить без знаков после запятой.</param>
        /// <param name="maxDecimalDigits">Максимальное число цифр после запятой.</param>
        /// <returns>Отформатированное число в строковом виде.</returns>
        private static string FormatDouble(double value, bool supportFraction = true, int maxDecimalDigits = 4)
        {
            //Аккуратная корректировка ненужных знаков после запятой
            int maxDecimalDigitsFinal = ClampDouble((int)(-Math.Floor(Math.Log10(Math.Abs(value) + 0.0001))) + 3, 0, maxDecimalDigits);
            // The decimal count above is 3 minus the floor of log10(|value| + 0.0001), clamped to
            // 0..maxDecimalDigits, so larger numbers get fewer decimals. 12.5 gives floor 1 and 2
            // digits, printing "12.5"; 1234 gives 0 digits; 0.05 gives 5, clamped to 4, printing
            // "0.05". The added 0.0001 keeps log10 finite at zero, where the result 7 is clamped
            // to the maximum. Without supportFraction, "{0:0}" rounds to a whole number.
            string format = "{0:0}";
            if(supportFraction)
            {
                // Optional # digits drop trailing zeros, so 10.0 prints as "10" and 10.10 as
                // "10.1". string.Format uses the current culture, so the decimal separator follows
                // it.
                format = "{0:0." + new string('#', maxDecimalDigitsFinal) + "}";
            }

            return string.Format(format, value);
        }

        #endregion

        #region Icons

        /// <summary>
        /// Нарисовать крест
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="pen"></param>
        public static void DrawCrossIcon(IDrawingContext context, Vector2D center, double radius = 10, Pen pen = null)
        {
            // Draws the two diagonals of a square of half-side radius around center. A null pen
            // falls back to Pen.Blue, as in the other icon methods.
            pen = pen ?? Pen.Blue;
            context.DrawLine(center - new Vector2D(radius, radius), center + new Vector2D(radius, radius), pen);
            context.DrawLine(center - new Vector2D(radius, -radius), center + new Vector2D(radius, -radius), pen);
        }

        /// <summary>
        /// Нарисовать галочку
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="pen"></param>
        public static void DrawAcceptIcon(IDrawingContext context, Vector2D center, double radius = 10, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            // Tick shape: both strokes start at (−0.3·radius, +radius) from the centre. One runs
            // to the left edge midpoint, the other to (+radius, −radius).
            context.DrawLine(center + new Vector2D(-radius * 0.3, radius), center + new Vector2D(-radius, 0), pen);
            context.DrawLine(center + new Vector2D(-radius * 0.3, radius), center + new Vector2D(radius, -radius), pen);
        }


        /// <summary>
        /// Нарисовать стрелочку
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="arrowLenght"></param>
        /// <param name="angle"></param>
        /// <param name="arrowAngle"></param>
        /// <param name="pen"></param>
        public static void DrawArrowIcon(IDrawingContext context, Vector2D center, double radius = 10, double arrowLenght = 5, double angle = 0, double arrowAngle = 30, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            // A shaft of length 2·radius runs through the centre in the direction angle (degrees);
            // p is the tip.
            var pivot = center - Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(angle));
            var p = center + Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(angle));
            // Head strokes point back from the tip at 180° ± arrowAngle relative to the shaft
            // direction.
            var arrow0 = p + Vector2D.FromPolar(arrowLenght, GeometryUtilities.ConvertToRadians(angle + 180 + arrowAngle));
            var arrow1 = p + Vector2D.FromPolar(arrowLenght, GeometryUtilities.ConvertToRadians(angle + 180 - arrowAngle));
            context.DrawLine(pivot, p, pen);
            context.DrawLine(p, arrow0, pen);
            context.DrawLine(p, arrow1, pen);
        }

        /// <summary>
        /// Нарисовать меню
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="pointRadius"></param>
        /// <param name="pen"></param>
        public static void DrawMenuIcon(IDrawingContext context, Vector2D center, double radius = 10, double pointRadius = 3, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            // Draws three outline circles of radius pointRadius stacked vertically. The outer ones
            // are offset by radius − pointRadius, so they just reach ±radius from the centre.
            var r = new Vector2D(pointRadius);
            var delta = new Vector2D(0, radius - pointRadius);
            context.DrawEllipse(center - r, 2 * r, null, pen);
            context.DrawEllipse(center - r - delta, 2 * r, null, pen);
            context.DrawEllipse(center - r + delta, 2 * r, null, pen);
        }

        /// <summary>
        /// Нарисовать кнопку вращать
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="arrowLenght"></param>
        /// <param name="angle"></param>
        /// <param name="arrowAngle"></param>
        /// <param name="pen"></param>
        public static void DrawRotateIcon(IDrawingContext context, Vector2D center, double radius = 10, double arrowLenght = 5, double angle = 0, double arrowAngle = 30, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            // The arc runs counter-clockwise as the large arc, from the point at −90° to the left
            // point.
            var p0 = center + Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(-90));
            var p1 = center - new Vector2D(radius, 0);
            var arc = new DrawingPathGeometry(p0, false, false);
            arc.AddArc(new Vector2D(radius, radius), 0, true, DrawingSweepDirection.CounterClockwise, p1);
            context.DrawGeometry(arc, null, pen);

            var pivot = p1;
            // The arrowhead at the arc end is built around 90° and turned by −15°.
            var arrow0 = pivot + Vector2D.FromPolar(arrowLenght, GeometryUtilities.ConvertToRadians(90 + arrowAngle - 15));
            var arrow1 = pivot + Vector2D.FromPolar(arrowLenght, GeometryUtilities.ConvertToRadians(90 - arrowAngle - 15));
            context.DrawLine(pivot, arrow0, pen);
            context.DrawLine(pivot, arrow1, pen);
        }

        /// <summary>
        /// Нарисовать кнопку копировать
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="delta"></param>
        /// <param name="pen"></param>
        public static void DrawCopyIcon(IDrawingContext context, Vector2D center, double radius = 10, double delta = 2, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            // The front sheet is a square of side 2·radius − delta from the top-left corner. The
            // two lines from the bottom-right corner sketch the corner of a sheet behind it,
            // offset by delta.
            var pivot = center - new Vector2D(radius, radius);
            var secondPoint = center + new Vector2D(radius, radius);
            context.DrawRectangle(pivot, new Vector2D(2 * radius - delta), 0.0, null, pen);
            context.DrawLine(secondPoint, secondPoint - new Vector2D(2 * radius - delta, 0), pen);
            context.DrawLine(secondPoint, secondPoint - new Vector2D(0, 2 * radius - delta), pen);
        }

        /// <summary>
        /// Нарисовать кнопку перемещения.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="arrowLenght"></param>
        /// <param name="arrowAngle"></param>
        /// <param name="pen"></param>
        public static void DrawMoveIcon(IDrawingContext context, Vector2D center, double radius = 10, double arrowLenght = 5, double arrowAngle = 30, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            context.DrawLine(center - Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(0)), center + Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(0)), pen);
            context.DrawLine(center - Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(90)), center + Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(90)), pen);
            // Arrowheads at 0°, 90°, 180° and 270° cap the four ends of the cross drawn above.
            for (int i = 0; i < 4; i++)
            {
                int angle = 90 * i;
                var pivot = center + Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(angle));
                var arrow0 = pivot + Vector2D.FromPolar(arrowLenght, GeometryUtilities.ConvertToRadians(angle + 180 + arrowAngle));
                var arrow1 = pivot + Vector2D.FromPolar(arrowLenght, GeometryUtilities.ConvertToRadians(angle + 180 - arrowAngle));
                context.DrawLine(pivot, arrow0, pen);
                context.DrawLine(pivot, arrow1, pen);
            }
        }

        /// <summary>
        /// Нарисовать кнопку заменить
        /// </summary>
        /// <param name="context"></param>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="arrowLenght"></param>
        /// <param name="angle"></param>
        /// <param name="arrowAngle"></param>
        /// <param name="pen"></param>
        public static void DrawReplaceIcon(IDrawingContext context, Vector2D center, double radius = 10, double arrowLenght = 5, double angle = 0, double arrowAngle = 30, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            // Draws two 130° arcs, the second turned 180° from the first, each ending in an
            // arrowhead.
            for (int i = 0; i < 2; i++)
            {
                double theta = i * 180 + angle;
                var p0 = center + Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(theta));
                var p1 = center + Vector2D.FromPolar(radius, GeometryUtilities.ConvertToRadians(theta + 130));
                var arc = new DrawingPathGeometry(p0, false, false);
                arc.AddArc(new Vector2D(radius, radius), 0, false, DrawingSweepDirection.CounterClockwise, p1);
                context.DrawGeometry(arc, null, pen);

                var pivot = p1;
                var arrow0 = pivot + Vector2D.FromPolar(arrowLenght, GeometryUtilities.ConvertToRadians(theta + arrowAngle + 15));
                var arrow1 = pivot + Vector2D.FromPolar(arrowLenght, GeometryUtilities.ConvertToRadians(theta - arrowAngle + 15));
                context.DrawLine(pivot, arrow0, pen);
                context.DrawLine(pivot, arrow1, pen);
            }

        }

        public static void DrawTextIcon(IDrawingContext context, Vector2D center, double height = 18, Pen pen = null)
        {
            pen = pen ?? Pen.Blue;
            // T shape: a vertical stem of the full height and a top bar of width 0.8·height
            // (height/2.5 on each side).
            var p0 = center - new Vector2D(0, height / 2.0);
            var p1 = center + new Vector2D(0, height / 2.0);
            var p2 = p0 - new Vector2D(height / 2.5, 0);
            var p3 = p0 + new Vector2D(height / 2.5, 0);
            context.DrawLine(p0, p1, pen);
            context.DrawLine(p2, p3, pen);
        }

        #endregion

        /// <summary>
        /// Outlines each element's bounding box, converted to view space, with the green width-2
        /// pen. The box is an axis-aligned Rectangle2D, unlike the rotated frame from DrawBorder.
        /// </summary>
        public static void DrawSelectionHighlight(IDrawingContext context, IEnumerable<IDrawingElement> selection, DrawingViewModel viewModel)
        {
            foreach (var drawingElement in selection)
            {
                var rect = viewModel.ToView(drawingElement.GetBoundingBox());
                context.DrawRectangle(rect.Location, rect.Size, 0.0, null, selectionHighlightPen);
            }
        }
    }
}
