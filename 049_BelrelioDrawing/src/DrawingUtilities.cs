/*
 * Geometry and layout helpers for drawing: conversions between alignment enums and 0..1 fractions,
 * Douglas-Peucker polyline simplification, a smooth spline through points built from cubic
 * Béziers, and conversion of elliptical arc segments to cubic Béziers. For arcs,
 * ConvertArcToBezier calls BuildTransformToCanonicalCricle, which builds on
 * BuildTransformToCanonicalEllipse. Together they find the ellipse centre and map the arc into a
 * frame where it lies on the unit circle. ConvertArcToBezier splits the arc in that frame and maps
 * split points back with the inverse transform. The structs at the end only store the values their
 * constructors receive.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Belrelio.Drawing;

public static class DrawingUtilities {
    /// <summary>
    /// Top maps to 0, Bottom to 1 and every other value to 0.5; DoubleToVAlign turns these back
    /// into the same members.
    /// </summary>
    public static double VAlignToDouble(VAlign align) {
        switch (align) {
            case VAlign.Top: return 0.0;
            case VAlign.Bottom: return 1.0;
            default: return 0.5;
        }
    }

    public static double TextAlignToDouble(TextAlign align) {
        switch (align) {
            case TextAlign.Left: return 0.0;
            case TextAlign.Right: return 1.0;
            default: return 0.5;
        }
    }

    /// <summary>
    /// Splits the range into thirds: 0.2 gives Top, 0.5 Middle, 0.9 Bottom. Exactly 1/3 or 2/3
    /// falls to Middle, and values outside 0..1 land on Top or Bottom.
    /// </summary>
    public static VAlign DoubleToVAlign(double align) {
        if (align < 1.0 / 3)
            return VAlign.Top;
        if (align > 2.0 / 3)
            return VAlign.Bottom;
        return VAlign.Middle;
    }

    /// <summary>
    /// Uses the same thirds as DoubleToVAlign, with Left, Center and Right.
    /// </summary>
    public static TextAlign DoubleToTextAlign(double align) {
        if (align < 1.0 / 3)
            return TextAlign.Left;
        if (align > 2.0 / 3)
            return TextAlign.Right;
        return TextAlign.Center;
    }

    /// <summary>
    /// Grows exponentially with smoothness: 0 gives about 0.074, 0.25 gives exactly 0.2, and 1
    /// gives about 4.02.
    /// </summary>
    public static double GetToleranceK(double smoothness) {
        return Math.Exp(smoothness * 4.0 - 1.0) * 0.2;
    }

    /// <summary>
    /// Returns the input list itself when it is null or has fewer than three points. Otherwise it
    /// returns a new list holding the kept points in their original order.
    /// </summary>
    public static IList<Vector2D> DouglasPeuckerReduction(IList<Vector2D> points, double tolerance) {
        if (points == null || points.Count < 3)
            return points;

        var firstPointIndex = 0;
        var lastPointIndex = points.Count - 1;
        var pointIndexsToKeep = new List<int> { firstPointIndex, lastPointIndex };

        // Optimization: while last point and first point is the same - we cut last point
        while (points[firstPointIndex] == points[lastPointIndex]) {
            lastPointIndex--;
            // Reaching index 2 returns the original list, so a short closed shape such as a, b, a,
            // a is never reduced.
            if (lastPointIndex <= 2)
                return points;
        }

        // The trimmed last point is kept as well: for a, b, c, d, a the indices 0, 4 and 3 are
        // kept, and the recursion runs over 0 to 3.
        if (lastPointIndex != points.Count - 1)
            pointIndexsToKeep.Add(lastPointIndex);

        // The first and the last points are in pointIndexsToKeep.

        DouglasPeuckerReduction(points, firstPointIndex, lastPointIndex, tolerance, ref pointIndexsToKeep);
        var returnPoints = new List<Vector2D>();
        // Recursion adds indices depth first rather than in order, so sorting restores path order
        // before the points are copied.
        pointIndexsToKeep.Sort();
        foreach (var item in pointIndexsToKeep) {
            returnPoints.Add(points[item]);
        }

        return returnPoints;
    }

    /// <summary>
    /// Finds the point between the two ends that lies farthest from the chord joining them. If it
    /// lies beyond tolerance, it is kept and both halves are processed the same way, all writing
    /// into the one shared index list.
    /// </summary>
    private static void DouglasPeuckerReduction(IList<Vector2D> points, int firstPointIndex, int lastPointIndex, double tolerance, ref List<int> pointIndexsToKeep) {
        var maximumDistance = 0.0;
        var indexFarthest = 0;

        for (var index = firstPointIndex; index < lastPointIndex; index++) {
            var distance = GeometryUtilities.GetDistanceToLine(points[index], points[firstPointIndex], points[lastPointIndex]);
            if (distance > maximumDistance) {
                maximumDistance = distance;
                indexFarthest = index;
            }
        }

        // indexFarthest stays 0 when no point lies off the chord, and that case also ends the
        // recursion.
        if (maximumDistance > tolerance && indexFarthest != 0) {
            //Add the largest point that exceeds the tolerance
            pointIndexsToKeep.Add(indexFarthest);
            DouglasPeuckerReduction(points, firstPointIndex, indexFarthest, tolerance, ref pointIndexsToKeep);
            DouglasPeuckerReduction(points, indexFarthest, lastPointIndex, tolerance, ref pointIndexsToKeep);
        }
    }

    /// <summary>
    /// Passes a smooth curve through every point by joining consecutive points with cubic Béziers.
    /// Zero, one or two points give, in turn, an empty path at Vector2D.Empty, a bare start point,
    /// or one straight line.
    /// </summary>
    public static DrawingPathGeometry BuildSplineCrossPoints(Vector2D[] points, double smoothFactor = 1.0)
    // smoothFactor - to easy animate move from spline to polyline
    {
        var pointsCount = points.Length;
        if (pointsCount <= 0)
            return new DrawingPathGeometry(Vector2D.Empty, false, false);
        if (pointsCount == 1)
            return new DrawingPathGeometry(points[0], false, false);
        if (pointsCount == 2) {
            var geometry1 = new DrawingPathGeometry(points[0], false, false);
            geometry1.AddLine(points[1]);
            return geometry1;
        }

        // Slot layout: input point i sits at 3i, with its incoming handle at 3i-1 and its outgoing
        // handle at 3i+1. Three points need 7 slots and yield two curves.
        var crossPoints = new Vector2D[1 + (pointsCount - 1) * 3];
        for (var i = 0; i < pointsCount; i++)
            crossPoints[i * 3] = points[i];

        for (var i = 1; i < pointsCount - 1; i++) {
            var prevPoint = points[i - 1];
            var point = points[i];
            var nextPoint = points[i + 1];
            // Handles point along next minus previous, so the tangent at each interior point is
            // parallel to the line joining its neighbours. Each handle is 0.4 of the distance to
            // the neighbour on its side; r1 and r2 take the same lengths along the straight
            // segments.
            var pt1 = point - (nextPoint - prevPoint).GetReScaleVector((prevPoint - point).Length * 0.4);
            var r1 = point + (prevPoint - point) * 0.4;
            var pt2 = point + (nextPoint - prevPoint).GetReScaleVector((nextPoint - point).Length * 0.4);
            var r2 = point + (nextPoint - point) * 0.4;
            // smoothFactor blends the two: 0 puts the handles on the straight segments for a
            // polyline look, and 1 uses the full tangent handles.
            crossPoints[i * 3 - 1] = r1 + (pt1 - r1) * smoothFactor;
            crossPoints[i * 3 + 1] = r2 + (pt2 - r2) * smoothFactor;
        }

        // The end points have no neighbour pair, so their single handles are derived with
        // GeometryUtilities.Mirror from the adjacent interior handle.
        crossPoints[1] = GeometryUtilities.Mirror(points[1], points[0], crossPoints[2]);
        crossPoints[(pointsCount - 1) * 3 - 1] = GeometryUtilities.Mirror(points[pointsCount - 2], points[pointsCount - 1], crossPoints[(pointsCount - 1) * 3 - 2]);

        var geometry = new DrawingPathGeometry(crossPoints[0], false, false);
        // Each step uses one outgoing handle, one incoming handle and the next point, giving
        // pointsCount minus 1 curves.
        for (var i = 0; i < crossPoints.Length - 3; i += 3) {
            geometry.AddCubicBezier(crossPoints[i + 1], crossPoints[i + 2], crossPoints[i + 3]);
        }

        return geometry;
    }

    public static AffineTransform BuildTransformToCanonicalEllipse(Vector2D startPoint, DrawingArcSegment arcSegment) {
        var p1 = startPoint;
        var p2 = arcSegment.EndPoint;
        var r1 = arcSegment.Size.X;
        var r2 = arcSegment.Size.Y;
        // Throws "Degenerate ellipse" when the product of the radii is near zero or the two
        // endpoints coincide.
        if (Math.Abs(r1 * r2) < 1e-9 || (p1 - p2).Length < 1e-9)
            throw new Exception("Degenerate ellipse");

        // The chord is rotated by minus the ellipse rotation, so the ellipse axes line up with x
        // and y.
        var tmpPoint = (p2 - p1).Rotate(GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle));
        var x1 = tmpPoint.X;
        var y1 = tmpPoint.Y;
        // Write the start relative to the centre as (x, y). Putting both endpoints on the ellipse
        // gives q·x + k·y + m = 0, and substituting this into the ellipse equation yields the
        // quadratic a, b, c. Its two roots are the two possible centres.
        var q = 2 * x1 * r2 * r2;
        var k = 2 * y1 * r1 * r1;
        var m = x1 * x1 * r2 * r2 + y1 * y1 * r1 * r1;

        double x, y, x_, y_;
        // This branch divides by q, which shrinks with x1, so near-vertical chords solve for x
        // instead and divide by k.
        if (Math.Abs(x1) > 1e-9) {
            var a = r1 * r1 * q * q + k * k * r2 * r2;
            var b = 2 * m * k * r2 * r2;
            var c = m * m * r2 * r2 - r1 * r1 * r2 * r2 * q * q;
            var d = Math.Sqrt(Math.Abs(b * b - 4 * a * c));
            y_ = (-b + d) / (2 * a);
            x_ = (-m - y_ * k) / q;
            y = (-b - d) / (2 * a);
            x = (-m - y * k) / q;
        }
        else {
            var a = r1 * r1 * q * q + k * k * r2 * r2;
            var b = 2 * m * q * r1 * r1;
            var c = m * m * r1 * r1 - r1 * r1 * r2 * r2 * k * k;
            var d = Math.Sqrt(Math.Abs(b * b - 4 * a * c));
            x_ = (-b + d) / (2 * a);
            y_ = (-m - x_ * q) / k;
            x = (-b - d) / (2 * a);
            y = (-m - x * q) / k;
        }

        // pt1 and pt3 are the start's position relative to each candidate centre, and pt2 is the
        // end relative to the first one.
        var pt1 = new Vector2D(x_, y_);
        var pt2 = pt1 + tmpPoint;
        var pt3 = new Vector2D(x, y);
        // Negating both operands of an XOR cancels out, so this is true when exactly one of
        // large-arc and clockwise holds. Combined with the orientation of pt1, origin and pt2, it
        // picks the centre that matches the requested arc.
        var isRightSweepDirection = !arcSegment.IsLargeArc ^ !(arcSegment.SweepDirection == DrawingSweepDirection.Clockwise);
        var centerPoint = GeometryUtilities.GetAngleOrientation(pt1, Vector2D.Empty, pt2) == 1 ^ isRightSweepDirection ? pt1 : pt3;
        // Rotating about the start, then shifting by centerPoint minus startPoint, sends the start
        // to its position relative to the chosen centre. The result is a frame centred on the
        // ellipse with aligned axes.
        return AffineTransform.CreateRotateTransform(startPoint, GeometryUtilities.ConvertToRadians(-arcSegment.RotationAngle)).Translate(centerPoint - startPoint);
    }

    public static AffineTransform BuildTransformToCanonicalCricle(Vector2D startPoint, DrawingArcSegment arcSegment) {
        var transition = BuildTransformToCanonicalEllipse(startPoint, arcSegment);
        // The scale of 1/rx and 1/ry puts the arc on the unit circle. ConvertArcToBezier relies on
        // this when it maps the cos and sin of an angle back through the inverse.
        var scaleTransform = AffineTransform.CreateScaleTransform(new Vector2D(1.0 / arcSegment.Size.X, 1.0 / arcSegment.Size.Y));
        return transition * scaleTransform;
    }

    [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
    public static List<DrawingCubicBezierSegment> ConvertArcToBezier(Vector2D lastPoint, DrawingArcSegment arcSegment) {
        var beziers = new List<DrawingCubicBezierSegment>();

        // Coinciding endpoints or a near-zero radius product give an empty list.
        if ((lastPoint - arcSegment.EndPoint).Length < 1e-9 || arcSegment.Size.X * arcSegment.Size.Y < 1e-9)
            return beziers;

        var transition = BuildTransformToCanonicalCricle(lastPoint, arcSegment);
        var startAngle = transition.Apply(lastPoint).Angle;
        var endAngle = transition.Apply(arcSegment.EndPoint).Angle;
        var angle = Math.Abs(startAngle - endAngle);
        // The < binds before the ^. So the angle is replaced by 2π minus itself for a large arc
        // measured under π, or a small arc measured at π or more; a large arc at 0.5π becomes
        // 1.5π.
        if (angle < Math.PI ^ !arcSegment.IsLargeArc)
            angle = 2.0 * Math.PI - angle;
        var rx = arcSegment.Size.X;
        var ry = arcSegment.Size.Y;

        // Large arcs and arcs over π/2 are halved at the middle angle on the sweep side, and each
        // half is converted separately. Every emitted curve therefore spans at most π/2; a 1.5π
        // arc ends up as four curves of 0.375π.
        if (arcSegment.IsLargeArc || angle > Math.PI / 2.0) {
            var middle = startAngle + (arcSegment.SweepDirection == DrawingSweepDirection.Clockwise ? angle / 2 : -angle / 2);
            var middlePoint = transition.Inverse().Apply(new Vector2D(Math.Cos(middle), Math.Sin(middle)));
            beziers.AddRange(ConvertArcToBezier(lastPoint, new DrawingArcSegment(arcSegment.Size, arcSegment.RotationAngle, false, arcSegment.SweepDirection, middlePoint)));

            beziers.AddRange(ConvertArcToBezier(middlePoint, new DrawingArcSegment(arcSegment.Size, arcSegment.RotationAngle, false, arcSegment.SweepDirection, arcSegment.EndPoint)));
            return beziers;
        }

        var teta = GeometryUtilities.ConvertToRadians(arcSegment.RotationAngle);

        var ta = Math.Tan((endAngle - startAngle) / 2.0);
        // alpha scales the endpoint tangents into control-point offsets for an arc of this sweep,
        // and der is the derivative of the rotated ellipse at parameter eta.
        var alpha = Math.Sin(endAngle - startAngle) * (Math.Sqrt(4 + 3 * ta * ta) - 1) / 3;

        Func<double, Vector2D> der = eta => new Vector2D(-rx * Math.Cos(teta) * Math.Sin(eta) - ry * Math.Sin(teta) * Math.Cos(eta), -rx * Math.Sin(teta) * Math.Sin(eta) + ry * Math.Cos(teta) * Math.Cos(eta));
        var p1 = lastPoint ;
        var p4 = arcSegment.EndPoint;
        var p2 = p1 + der(startAngle) * alpha;
        var p3 = p4 - der(endAngle) * alpha;
        // The segment leaves out its start point, which is lastPoint, the end of the previous
        // segment.
        beziers.Add(new DrawingCubicBezierSegment(p2, p3, p4));
        return beziers;
    }
}

public struct PathPointAtLenght
{
    public PathPointAtLenght(Vector2D position, Vector2D tangent)
    {
        this.Position = position;
        this.Tangent = tangent;
    }

    public Vector2D Position { get; }
    public Vector2D Tangent { get; }
}

public struct CharRegion
{
    public CharRegion(int startCharIndex, int lenght, Vector2D position)
    {
        this.StartCharIndex = startCharIndex;
        this.Lenght = lenght;
        this.Position = position;
    }
    public int StartCharIndex { get; }
    public int Lenght { get; }
    public Vector2D Position { get; }
}

/// <summary>
/// Pairs a size vector with pixel dimensions and dpi; the constructor takes width before height.
/// </summary>
public struct ImageSize
{
    public ImageSize(Vector2D size, int pixelWidth, int pixelHeight, double dpi)
    {
        Size = size;
        PixelHeight = pixelHeight;
        PixelWidth = pixelWidth;
        Dpi = dpi;
    }
    public Vector2D Size { get; }
    public int PixelHeight { get; }
    public int PixelWidth { get; }
    public double Dpi { get; }
}
