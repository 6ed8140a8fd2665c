namespace Belrelio.Drawing
{
    using System;
    using System.Windows;

    /// <summary>
    /// Utility class for drawing stuff.
    /// </summary>
    public static class DrawingUtilities
    {
        /// <summary>
        /// Convert <see cref="TextAlign"/> to <see cref="TextAlignment"/>.
        /// </summary>
        /// <param name="align">Text align from drawev.</param>
        /// <returns>Text align for control.</returns>
        public static TextAlignment ConvertToTextAlignment(TextAlign align)
        {
            // Values outside the enum fall back to Center.
            switch (align)
            {
                case TextAlign.Left: return TextAlignment.Left;
                case TextAlign.Right: return TextAlignment.Right;
                case TextAlign.Center: return TextAlignment.Center;
                default: return TextAlignment.Center;
            }
        }

        /// <summary>
        /// Convert <see cref="double"/> executed as alignment to <see cref="TextAlignment"/>.
        /// </summary>
        /// <param name="align">Text align as double value.</param>
        /// <returns>Text align for control.</returns>
        public static TextAlignment ConvertToTextAlignment(double align)
        {
            // The double is first bucketed into a TextAlign, so 0.2 gives Left and 0.5 gives
            // Center.
            return ConvertToTextAlignment(DoubleToTextAlign(align));
        }

        /// <summary>
        /// Convert <see cref="VAlign"/> to <see cref="VerticalAlignment"/>.
        /// </summary>
        /// <param name="align">Vertical align from drawev.</param>
        /// <returns>Vertical align for control.</returns>
        public static VerticalAlignment ConvertToVerticalAlignment(VAlign align)
        {
            switch (align)
            {
                case VAlign.Top: return VerticalAlignment.Top;
                case VAlign.Bottom: return VerticalAlignment.Bottom;
                case VAlign.Middle: return VerticalAlignment.Center;
                default: return VerticalAlignment.Center;
            }
        }

        /// <summary>
        /// Convert <see cref="double"/> executed as alignment to <see cref="VerticalAlignment"/>.
        /// </summary>
        /// <param name="align">Vertical align as double value.</param>
        /// <returns>Vertical align for control.</returns>
        public static VerticalAlignment ConvertToVerticalAlignment(double align)
        {
            return ConvertToVerticalAlignment(DoubleToVAlign(align));
        }

        /// <summary>
        /// Convert <see cref="TextAlign"/> to <see cref="HorizontalAlignment"/>.
        /// </summary>
        /// <param name="align">Text align.</param>
        /// <returns>Horizontal alignment.</returns>
        public static HorizontalAlignment ConvertToHorizontalAlignment(TextAlign align)
        {
            switch (align)
            {
                case TextAlign.Left: return HorizontalAlignment.Left;
                case TextAlign.Right: return HorizontalAlignment.Right;
                case TextAlign.Center: return HorizontalAlignment.Center;
                default: return HorizontalAlignment.Center;
            }
        }

        /// <summary>
        /// Convert <see cref="double"/> executed as alignment to <see cref="HorizontalAlignment"/>.
        /// </summary>
        /// <param name="align">Horizontal align as double value.</param>
        /// <returns>Horizontal align for control.</returns>
        public static HorizontalAlignment ConvertToHorizontalAlignment(double align)
        {
            return ConvertToHorizontalAlignment(DoubleToTextAlign(align));
        }

        /// <summary>
        /// Convert <see cref="VAlign"/> to double value.
        /// </summary>
        /// <param name="align">Vertical align.</param>
        /// <returns>Double representation of vertical align.</returns>
        public static double VAlignToDouble(VAlign align)
        {
            switch (align)
            {
                case VAlign.Top: return 0;
                case VAlign.Bottom: return 1;
                case VAlign.Middle: return 0.5;
                default: return 0.5;
            }
        }

        /// <summary>
        /// Convert <see cref="TextAlign"/> to double value.
        /// </summary>
        /// <param name="align">Text align.</param>
        /// <returns>Double representation of text align.</returns>
        public static double TextAlignToDouble(TextAlign align)
        {
            switch (align)
            {
                case TextAlign.Left: return 0;
                case TextAlign.Right: return 1;
                case TextAlign.Center: return 0.5;
                default: return 0.5;
            }
        }

        /// <summary>
        /// Convert double to <see cref="VAlign"/>.
        /// </summary>
        /// <param name="align">Double value need to be transformed to the vertical align.</param>
        /// <returns>Vertical align.</returns>
        public static VAlign DoubleToVAlign(double align)
        {
            // Thirds bucket the range: below 1/3 is Top, above 2/3 is Bottom, and both exact
            // boundaries are Middle. Values outside 0..1 clamp to Top or Bottom.
            if (align < 1d / 3)
                return VAlign.Top;
            else if (align > 2d / 3)
                return VAlign.Bottom;
            else
                return VAlign.Middle;
        }

        /// <summary>
        /// Convert double to <see cref="TextAlign"/>.
        /// </summary>
        /// <param name="align">Double value need to be transformed to the horizontal align.</param>
        /// <returns>Align.</returns>
        public static TextAlign DoubleToTextAlign(double align)
        {
            // Same thirds as DoubleToVAlign: 0.3 gives Left, 0.7 gives Right, and 1/3 itself gives
            // Center.
            if (align < 1d / 3)
                return TextAlign.Left;
            else if (align > 2d / 3)
                return TextAlign.Right;
            else
                return TextAlign.Center;
        }


        /// <summary>
        /// Builds a smooth open path through all points, joining each pair of neighbours with a
        /// cubic Bezier.
        /// </summary>
        public static DrawingPathGeometry BuildSplineCrossPoints(params Vector2D[] points)
        {
            int n = points.Length;

            // No points give an empty path at Vector2D.Empty, one point gives a bare start, and
            // two give a straight line.
            if (n <= 0)
                return new DrawingPathGeometry(Vector2D.Empty, false, false);

            if (n == 1)
                return new DrawingPathGeometry(points[0], false, false);

            if (n == 2)
            {
                var geometry = new DrawingPathGeometry(points[0], false, false);
                geometry.AddLine(points[1]);
                return geometry;
            }

            // Layout is point, control, control, point and so on: 4 points take 1 + 3*3 = 10
            // slots, with points at indices 0, 3, 6 and 9.
            Vector2D[] vectors = new Vector2D[1 + ((n - 1) * 3)];
            for (int index = 0; index < n; index++)
                vectors[index * 3] = points[index];

            // Each inner point gets two control points along the direction from prev to next, so
            // the curve is tangent-continuous there. Each is 0.4 of the distance to the matching
            // neighbour.
            for (int i = 1; i < n - 1; i++)
            {
                var prev = points[i - 1];
                var cur = points[i];
                var next = points[i + 1];

                vectors[(i * 3) - 1] = cur - (next - prev).GetReScaleVector((prev - cur).Length * 0.4);
                vectors[(i * 3) + 1] = cur + (next - prev).GetReScaleVector((next - cur).Length * 0.4);
            }

            // The end points have no neighbour on one side, so their single control point is found
            // by mirroring the nearest inner control point.
            vectors[1] = GeometryUtilities.Mirror(points[1], points[0], vectors[2]);
            vectors[((n - 1) * 3) - 1] = GeometryUtilities.Mirror(points[n - 2], points[n - 1], vectors[((n - 1) * 3) - 2]);

            var newPath = new DrawingPathGeometry(vectors[0], false, false);

            // Each step consumes three slots after i; 10 slots give 3 segments.
            for (int i = 0; i < vectors.Length - 3; i += 3)
            {
                newPath.AddCubicBezier(vectors[i + 1], vectors[i + 2], vectors[i + 3]);
            }

            return newPath;
        }

        /// <summary>
        /// Build transform to canonical ellipse from arc segment.
        /// </summary>
        /// <param name="startPoint">Arc start point.</param>
        /// <param name="arcSegment">Arc segment of path geometry.</param>
        /// <returns>Affine transformation that moves the arc's ellipse to the origin with its axes along x and y; it does not scale by the radii.</returns>
        /// <remarks>
        /// see :
        /// http://www.mathopenref.com/coordcentereqnbypoints.html,
        /// http://www.mathopenref.com/coordrotationalgebra.html,
        /// http://www.mathopenref.com/coordrotation.html.
        /// </remarks>
        /// <exception cref="Exception">Degenerate ellipse.</exception>
        public static AffineTransform BuildTransformToCanonicalEllipse(Vector2D startPoint, DrawingArcSegment arcSegment)
        {
            // Works in the ellipse frame: the chord is rotated by minus RotationAngle so the
            // ellipse axes line up with x and y.
            var curPoint = startPoint;
            var endPoint = arcSegment.EndPoint;
            double a = arcSegment.Size.X;
            double b = arcSegment.Size.Y;
            // A zero radius or coincident end points leave no unique ellipse, so the method throws
            // instead of dividing by zero below.
            if (Math.Abs(a * b) < 1e-9 || (curPoint - endPoint).Length < 1e-9)
                throw new Exception("Degenerate ellipse");

            Vector2D diff = (endPoint - curPoint).Rotate(GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle));
            double Ax = 2 * diff.X * b * b,
                   Ay = 2 * diff.Y * a * a,
                   C = (diff.X * diff.X * b * b) + (diff.Y * diff.Y * a * a);

            // Каноническая окружность имеет радиус 1. То есть пройдя путь длиной 1 (чуть больше чем PI/2), нужно получить перемещение +1 или -1 по абциссе
            // (если рассматривать эллипс выпрямленным до окружности с помощью преобразований) 
            // Получаем два направления. Осталось выбрать то, которое соответствует заданному
            // https://proofwiki.org/wiki/Parallel_and_Perpendicular_Slopes
            double absc1, absc2, ord1, ord2;
            // The formula divides by Ax, so when it is near zero the quadratic is solved for the
            // abscissa instead and divided by Ay.
            if (Math.Abs(Ax) > 1e-9)
            {
                double a1 = ((a * a) * (Ax * Ax)) + ((Ay * Ay) * (b * b)),
                       b1 = 2 * C * Ay * (b * b),
                       c1 = (C * C * b * b) - ((a * a) * (b * b) * (Ax * Ax));
                
                // The absolute value keeps Sqrt from returning NaN when rounding makes the
                // discriminant slightly negative.
                double d1 = (b1 * b1) - (4 * a1 * c1), d1x = Math.Sqrt(Math.Abs(d1));

                ord2 = (-b1 + d1x) / (2 * a1);
                absc1 = -(C + (ord2 * Ay)) / Ax;

                ord1 = (-b1 - d1x) / (2 * a1);
                absc2 = -(C + (ord1 * Ay)) / Ax;
            }
            else
            {
                double a1 = ((Ax * Ax) * (a * a)) + ((Ay * Ay) * (b * b)),
                       b1 = 2 * C * Ax * (a * a),
                       c1 = (C * C * a * a) - ((b * b) * (a * a) * (Ay * Ay));

                double d1 = (b1 * b1) - (4 * a1 * c1), d1x = Math.Sqrt(Math.Abs(d1));

                absc1 = (-b1 + d1x) / (2 * a1);
                ord2 = -(C + (absc1 * Ax)) / Ay;

                absc2 = (-b1 - d1x) / (2 * a1);
                ord1 = -(C + (absc2 * Ax)) / Ay;
            }

            var possibleBeg1 = new Vector2D(absc1, ord2);
            var possibleEnd1 = possibleBeg1 + diff;

            var possibleBeg2 = new Vector2D(absc2, ord1);
            var possibleEnd2 = possibleBeg2 + diff;

            // Возможно из этих направлений нужное надо менять местами
            bool isInverseBeginAndEndPossible = arcSegment.IsLargeArc ^ (arcSegment.SweepDirection == DrawingSweepDirection.Clockwise);

            // А теперь определим, какое именно направление нам подходит
            var beg = (GeometryUtilities.GetAngleOrientation(possibleBeg1, Vector2D.Empty, possibleEnd1) == 1) ^
                isInverseBeginAndEndPossible ?
                possibleBeg1 : possibleBeg2;

            // The transform rotates about the start point and then shifts by beg minus curPoint.
            var transform =
                AffineTransform.CreateRotateTransform(curPoint, GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle))
                .Translate(beg - curPoint);

            return transform;
        }
    }
}
