/*
 * Holds a polyline, or a closed polygon, given as a vertex array, and caches its bounding box and
 * total length at construction. Hit tests check nearness to any edge and, for closed shapes,
 * containment. Length-based queries walk the edges in vertex order. Closed shapes add the edge
 * from the last vertex back to the first, and GetPreviousIndex supplies that wraparound.
 * Nearest-point queries compare vertices with projections onto edges and report the distance along
 * the walk.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belrelio.Drawing;

public sealed class Polygon2D
{
    private readonly Vector2D[] points;

    public Polygon2D(Vector2D[] points, bool isClosed)
    {
        // The array is kept by reference, so later edits to it change Points and hit tests but not
        // the cached Bounds and Lenght. An empty array throws in Measure, which reads points[0].
        this.points = points;
        IsClosed = isClosed;
        (Bounds, Lenght) = Measure();
    }

    public bool IsClosed { get; }
    public Rectangle2D Bounds { get; }
    public double Lenght { get; }

    public IReadOnlyList<Vector2D> Points => points;

    public bool HitTestStroke(Vector2D point, double tolerance)
    {
        // Each step tests the edge from the previous vertex to i. An open shape starts at 1 so it
        // skips the closing edge; a closed shape starts at 0, which tests the edge from the last
        // vertex to the first.
        int i = IsClosed ? 0 : 1;

        for (; i < points.Length; i++)
        {
            int prev = GetPreviousIndex(i);
            if (GeometryUtilities.IsPointOnLine(points[prev], points[i], point, tolerance))
                return true;
        }

        return false;
    }

    public bool HitTestFill(Vector2D point)
    {
        return IsClosed && GeometryUtilities.IsPointInPolygon(point, points);
    }

    public bool HitTest(Vector2D point, double tolerance)
    {
        if (IsClosed)
            return HitTestStroke(point, tolerance) || HitTestFill(point);
        return HitTestStroke(point, tolerance);
    }

    public Vector2D GetPointAt(double distance)
    {
        double d = 0;
        // For closed shapes k reaches points.Length, which the modulo maps to i = 0, so the last
        // step covers the closing edge. With 4 points, k = 4 gives i = 0 and prev = 3.
        for (int k = 1; k < (IsClosed ? points.Length + 1 : points.Length); k++)
        {
            int i = k % points.Length;
            int prev = GetPreviousIndex(i);
            double lineLenght = (points[i] - points[prev]).Length;
            if (distance < d + lineLenght)
            {
                double segmentDistance = distance - d;
                // For example, with open points (0,0), (10,0), (10,10) and distance 15: the first
                // edge is skipped (15 < 10 fails, d = 10). On the second edge 15 < 20 holds, so
                // segmentDistance is 5 and the result is (10,0) + 0.5 * (0,10) = (10,5).
                return points[prev] + segmentDistance / lineLenght * (points[i] - points[prev]);
            }

            d += lineLenght;
        }

        // Distances at or past the total length clamp to the walk's end: the last point, or the
        // first point for closed shapes.
        return IsClosed ? points[0] : points[^1];
    }

    public Vector2D GetNearestPoint(Vector2D point)
    {
        (Vector2D pnt, _) = GetNearestPointAndIndex(point);
        return pnt;
    }

    public PointAndAngle GetNearestPointAndAngle(Vector2D point)
    {
        (Vector2D pnt, int i) = GetNearestPointAndIndex(point);

        double angle = 0;
        double length = 0;
        // Index 0 means the nearest point is the first vertex, so angle and distance stay 0.
        // Otherwise the angle is the direction from vertex i-1 to the nearest point.
        if (i > 0)
        {
            angle = (pnt - points[i - 1]).Angle;
            length += (pnt - points[i - 1]).Length;
        }

        // Adds the full edges from vertex 0 to vertex i-1 to the partial edge already counted.
        for (int j = 1; j < i; j++)
        {
            length += (points[j] - points[j - 1]).Length;
        }

        return new PointAndAngle { Point = pnt, Angle = angle, Distance = length };
    }

    private (Vector2D point, int i) GetNearestPointAndIndex(Vector2D point)
    {
        double d = Double.MaxValue;
        Vector2D pnt = Vector2D.Empty;
        int index = 0;
        int startIndex = IsClosed ? 0 : 1;

        for (int i = 0; i < points.Length; i++)
        {
            if ((points[i] - point).Length < d)
            {
                d = (points[i] - point).Length;
                pnt = points[i];
                index = i;
            }
        }

        for (int i = startIndex; i < points.Length; i++)
        {
            int prev = GetPreviousIndex(i);
            Vector2D proj = point.GetProjection(points[prev], points[i]);
            // A projection counts only when IsPointOnLine accepts it for the edge with tolerance
            // 1.
            if (GeometryUtilities.IsPointOnLine(points[prev], points[i], proj, 1))
            {
                double dist = (point - proj).Length;
                if (dist < d)
                {
                    d = dist;
                    pnt = proj;
                    // The closing edge is reported as points.Length, so callers reading points[i -
                    // 1] get the last vertex.
                    index = i == 0 ? points.Length : i;
                }
            }
        }

        return (pnt, index);
    }

  
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private int GetPreviousIndex(int i)
    {
        return i == 0 ? points.Length - 1 : i - 1;
    }

    private (Rectangle2D bounds, double length) Measure()
    {
        double x0 = points[0].X;
        double y0 = points[0].Y;
        double x1 = points[0].X;
        double y1 = points[0].Y;
        double d = 0;

        for (int i = 1; i < points.Length; i++)
        {
            x0 = Math.Min(x0, points[i].X);
            y0 = Math.Min(y0, points[i].Y);
            x1 = Math.Max(x1, points[i].X);
            y1 = Math.Max(y1, points[i].Y);
            d += (points[i] - points[i - 1]).Length;
        }

        if (IsClosed)
        {
            d += (points[0] - points[^1]).Length;
        }

        return (new Rectangle2D(x0, y0, x1 - x0, y1 - y0), d);
    }

    public struct PointAndAngle
    {
        public Vector2D Point;
        public double Angle;
        public double Distance;
    }
}
