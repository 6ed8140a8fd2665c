/*
 * Helpers for editable path points, whose control handles are stored as offsets from each point's
 * position and converted to absolute coordinates on read and write. Changing a handle through
 * ChangeOffset keeps the opposite handle in step with the point's mode, either mirroring it
 * exactly or pointing it the opposite way at its own length. The CreateGeometry overloads turn
 * point lists into lines and cubic Béziers, where a point in Segment mode gets a straight line
 * into it. The rotated and symmetric builders repeat one point list around a center to form a
 * single closed path.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing;

public static class PathShapeUtilities
{
    public static Vector2D GetNextControlPoint(this IPathShapePoint point)
    {
        return point.Position + point.NextControlOffset;
    }

    public static Vector2D GetPreviousControlPoint(this IPathShapePoint point)
    {
        return point.Position + point.PreviousControlOffset;
    }

    /// <summary>
    /// Any kind other than Next is handled as Previous.
    /// </summary>
    public static Vector2D GetControlPoint(this IPathShapePoint point, PathControlPointKind pointKind)
    {
        if (pointKind == PathControlPointKind.Next)
            return GetNextControlPoint(point);
        else
            return GetPreviousControlPoint(point);
    }

    /// <summary>
    /// Stores the absolute value as an offset from Position, so moving Position later carries the
    /// handle along. The opposite handle is left untouched here, unlike in MoveControlPoint.
    /// </summary>
    public static void SetControlPoint(this IPathShapePoint point, PathControlPointKind pointKind, Vector2D value)
    {
        if (pointKind == PathControlPointKind.Next)
            point.NextControlOffset = value - point.Position;
        else
            point.PreviousControlOffset = value - point.Position;
    }

    /// <summary>
    /// Symmetric negates the new handle exactly. Smooth keeps the old handle's length but points it
    /// opposite the new one: with old offset length 2 and new offset (3,0), Smooth gives length 2
    /// facing away from (3,0), while Symmetric gives (-3,0). Any other mode throws, so callers must
    /// filter out Independent and Segment first.
    /// </summary>
    private static Vector2D CalcOppositeOffset(PathPointMode mode, Vector2D oldOffset, Vector2D oppositeOffset)
    {
        return mode switch
        {
            PathPointMode.Symmetric => -oppositeOffset,
            PathPointMode.Smooth => Vector2D.FromPolar(oldOffset.Length, oppositeOffset.Angle + Math.PI),
            _ => throw new NotSupportedException(),
        };
    }

    public static void MoveControlPoint(this IPathShapePoint point, PathControlPointKind pointKind, Vector2D value)
    {
        Vector2D offset = value - point.Position;
        // Going through ChangeOffset, rather than SetControlPoint, applies the mode's coupling to
        // the other handle.
        ChangeOffset(point, pointKind, offset);
    }

    public static void ChangeMode(this IPathShapePoint point, PathPointMode mode)
    {
        point.Mode = mode;
        // Re-applies the current previous offset under the new mode, so the next handle is
        // recomputed from it. Independent and Segment leave both handles as they are. Passing
        // Previous avoids the Segment-to-Independent switch in ChangeOffset.
        ChangeOffset(point, PathControlPointKind.Previous, point.PreviousControlOffset);
    }

    public static void ChangeOffset(this IPathShapePoint point, PathControlPointKind pointKind, Vector2D offset)
    {
        // Editing the next handle of a Segment point turns it Independent, so CreateGeometry then
        // draws the segment into this point as a curve instead of a line. Editing the previous
        // handle keeps Segment mode.
        if (point.Mode == PathPointMode.Segment && pointKind == PathControlPointKind.Next)
            point.Mode = PathPointMode.Independent;
        if (pointKind == PathControlPointKind.Next)
        {
            point.NextControlOffset = offset;
            // Only the coupled modes reach CalcOppositeOffset, which throws for anything it does
            // not handle.
            if (point.Mode != PathPointMode.Independent && point.Mode != PathPointMode.Segment)
            {
                point.PreviousControlOffset = CalcOppositeOffset(point.Mode, point.PreviousControlOffset, offset);
            }
        }
        else
        {
            point.PreviousControlOffset = offset;
            if (point.Mode != PathPointMode.Independent && point.Mode != PathPointMode.Segment)
            {
                point.NextControlOffset = CalcOppositeOffset(point.Mode, point.NextControlOffset, offset);
            }
        }
    }

    public static DrawingPathGeometry CreateGeometry(IList<IPathShapePoint> points, bool isClosed)
    {
        // points must hold at least one item, because an empty list fails here. Each step i to i+1
        // is a line when the destination is Segment, and otherwise a Bézier from point i's next
        // handle to point i+1's previous handle.
        DrawingPathGeometry geometry = new DrawingPathGeometry(points[0].Position, isClosed, isClosed);
        for (int i = 0; i < points.Count - 1; i++)
        {
            if (points[i + 1].Mode == PathPointMode.Segment)
            {
                geometry.AddLine(points[i + 1].Position);
            }
            else
            {
                geometry.AddCubicBezier(points[i].GetNextControlPoint(), points[i + 1].GetPreviousControlPoint(), points[i + 1].Position);
            }
        }
        // The closing step back to the first point follows the same rule, using the first point's
        // mode. A single point gets no closing step.
        if (isClosed && points.Count > 1)
        {
            if (points[0].Mode == PathPointMode.Segment)
            {
                geometry.AddLine(points[0].Position);
            }
            else
            {
                geometry.AddCubicBezier(points[^1].GetNextControlPoint(), points[0].GetPreviousControlPoint(), points[0].Position);
            }
        }
        return geometry;
    }

    public static DrawingGeometry CreateGeometry(IList<IPathShapeFigure> figures, bool isClosed)
    {
        DrawingGeometryGroup geometryGroup = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
        foreach (IPathShapeFigure figure in figures)
        {
            // Figures with fewer than two points are skipped, which also keeps the inner overload
            // from indexing an empty list.
            if (figure.Points.Count > 1)
                geometryGroup.Add(CreateGeometry(figure.Points, isClosed));
        }
        return geometryGroup;
    }

    private static Vector2D RotatePoint(Vector2D point, Vector2D center, int symmetry, int s)
    {
        Vector2D opos = point - center;
        // Turns by s of symmetry equal steps. For example, symmetry 4 and s 1 give a quarter turn,
        // π/2.
        double angle = Math.PI * 2 / symmetry * s;
        return center + Vector2D.FromPolar(opos.Length, opos.Angle + angle);
    }

    public static DrawingPathGeometry CreateRotatedGeometry(IList<IPathShapePoint> points, int symmetry, Vector2D center)
    {
        // Copy j is the list turned by j steps. Each copy ends with a step to copy j+1's first
        // point, and the last one (j+1 == symmetry) turns a full circle back to the start, so all
        // copies join into one loop.
        DrawingPathGeometry geometry = new DrawingPathGeometry(points[0].Position, true, true);
        for (int j = 0; j < symmetry; j++)
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (points[i + 1].Mode == PathPointMode.Segment)
                {
                    geometry.AddLine(RotatePoint(points[i + 1].Position, center, symmetry, j));
                }
                else
                {
                    geometry.AddCubicBezier(
                        RotatePoint(points[i].GetNextControlPoint(), center, symmetry, j),
                        RotatePoint(points[i + 1].GetPreviousControlPoint(), center, symmetry, j),
                        RotatePoint(points[i + 1].Position, center, symmetry, j));
                }
            }
            if (points.Count > 1)
            {
                if (points[0].Mode == PathPointMode.Segment)
                {
                    geometry.AddLine(RotatePoint(points[0].Position, center, symmetry, j + 1));
                }
                else
                {
                    // The start handle is taken from copy j's last point, while the end handle and
                    // end position come from copy j+1.
                    geometry.AddCubicBezier(
                        RotatePoint(points[^1].GetNextControlPoint(), center, symmetry, j),
                        RotatePoint(points[0].GetPreviousControlPoint(), center, symmetry, j + 1),
                        RotatePoint(points[0].Position, center, symmetry, j + 1));
                }
            }
        }
        return geometry;
    }

    private static Vector2D SymPoint(Vector2D point, Vector2D center, double symmetryAngle, int symmetry, int s, bool firstPart)
    {
        Vector2D opos = point - center;
        // firstPart turns the point by s steps. Otherwise the point's angle, measured from
        // symmetryAngle, is negated and placed s+1 steps round. For example, with symmetry 4,
        // symmetryAngle 0 and a point at π/6 with s 0, the two results sit at π/6 and π/3,
        // mirrored across the line at π/4.
        double angle = Math.PI * 2 / symmetry;
        if (firstPart)
            return center + Vector2D.FromPolar(opos.Length, angle * s + opos.Angle);
        else
            return center + Vector2D.FromPolar(opos.Length, angle * (s + 1) - (opos.Angle - symmetryAngle));
    }

    public static DrawingPathGeometry CreateSymmetricGeometry(IList<IPathShapePoint> points, int symmetry, Vector2D center, Vector2D symmetryPoint)
    {
        double symmetryAngle = (symmetryPoint - center).Angle;
        DrawingPathGeometry geometry = new DrawingPathGeometry(points[0].Position, true, true);
        // Each sector walks the list forward in its first part, turns at the last point, walks
        // back through the mirrored copy, and then joins the next sector's first point.
        for (int j = 0; j < symmetry; j++)
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (points[i + 1].Mode == PathPointMode.Segment)
                {
                    geometry.AddLine(SymPoint(points[i + 1].Position, center, symmetryAngle, symmetry, j, true));
                }
                else
                {
                    geometry.AddCubicBezier(
                        SymPoint(points[i].GetNextControlPoint(), center, symmetryAngle, symmetry, j, true),
                        SymPoint(points[i + 1].GetPreviousControlPoint(), center, symmetryAngle, symmetry, j, true),
                        SymPoint(points[i + 1].Position, center, symmetryAngle, symmetry, j, true));
                }
            }
            if (points.Count > 1)
            {
                // The turn joins the last point's first-part copy to its mirror. Both handles come
                // from that point's next handle, one on each side.
                if (points[^1].Mode == PathPointMode.Segment)
                {
                    geometry.AddLine(SymPoint(points[^1].Position, center, symmetryAngle, symmetry, j, false));
                }
                else
                {
                    geometry.AddCubicBezier(
                        SymPoint(points[^1].GetNextControlPoint(), center, symmetryAngle, symmetry, j, true),
                        SymPoint(points[^1].GetNextControlPoint(), center, symmetryAngle, symmetry, j, false),
                        SymPoint(points[^1].Position, center, symmetryAngle, symmetry, j, false));
                }
            }
            for (int i = points.Count - 1; i > 0; i--)
            {
                // On the way back the destination is points[i-1], so that point's mode picks line
                // or curve. The handles swap roles: point i's previous handle leaves, and point
                // i-1's next handle arrives.
                if (points[i - 1].Mode == PathPointMode.Segment)
                {
                    geometry.AddLine(SymPoint(points[i - 1].Position, center, symmetryAngle, symmetry, j, false));
                }
                else
                {
                    geometry.AddCubicBezier(
                        SymPoint(points[i].GetPreviousControlPoint(), center, symmetryAngle, symmetry, j, false),
                        SymPoint(points[i - 1].GetNextControlPoint(), center, symmetryAngle, symmetry, j, false),
                        SymPoint(points[i - 1].Position, center, symmetryAngle, symmetry, j, false));
                }
            }
            if (points.Count > 1)
            {
                if (points[0].Mode == PathPointMode.Segment)
                {
                    // The mirrored first point joins sector j+1's first point, using the first
                    // point's previous handle on both sides.
                    geometry.AddLine(SymPoint(points[0].Position, center, symmetryAngle, symmetry, j + 1, true));
                }
                else
                {
                    geometry.AddCubicBezier(
                        SymPoint(points[0].GetPreviousControlPoint(), center, symmetryAngle, symmetry, j, false),
                        SymPoint(points[0].GetPreviousControlPoint(), center, symmetryAngle, symmetry, j + 1, true),
                        SymPoint(points[0].Position, center, symmetryAngle, symmetry, j + 1, true));
                }
            }
        }
        return geometry;
    }
}
