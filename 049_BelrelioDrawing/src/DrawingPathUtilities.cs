/*
 * Turns simple shapes into DrawingPathGeometry figures built from line and arc segments, and
 * rewrites a quadratic Bezier segment as a cubic one. Each conversion creates a figure at a start
 * point with two boolean flags, which are true for the closed shapes and false for lines and
 * polylines, and then appends segments in drawing order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing;

public static class DrawingPathUtilities {
    public static DrawingPathGeometry ConvertEllipseToPath(Vector2D location, Vector2D size) {
        // Half of the size is used as both radii. For location (0,0) and size (100,50), r is
        // (50,25): the figure starts at (0,25), and four clockwise arcs pass through (50,0),
        // (100,25) and (50,50) and end back at (0,25).
        Vector2D r = size / 2;

        DrawingPathGeometry result = new DrawingPathGeometry(new Vector2D(location.X, location.Y + size.Y / 2), true, true);
        result.AddArc(r, 0, false, DrawingSweepDirection.Clockwise, new Vector2D(location.X + size.X / 2, location.Y));
        result.AddArc(r, 0, false, DrawingSweepDirection.Clockwise, new Vector2D(location.X + size.X, location.Y + size.Y / 2));
        result.AddArc(r, 0, false, DrawingSweepDirection.Clockwise, new Vector2D(location.X + size.X / 2, location.Y + size.Y));
        result.AddArc(r, 0, false, DrawingSweepDirection.Clockwise, new Vector2D(location.X, location.Y + size.Y / 2));
        return result;
    }

    public static DrawingPathGeometry ConvertRectangleToPath(Vector2D location, Vector2D size) {
        Vector2D r = size;

        DrawingPathGeometry result = new DrawingPathGeometry(location, true, true);
        // Only three lines are added, to the other three corners; no segment returns from the last
        // corner to the start point.
        result.AddLine(new Vector2D(location.X + r.X, location.Y));
        result.AddLine(new Vector2D(location.X + r.X, location.Y + r.Y));
        result.AddLine(new Vector2D(location.X, location.Y + r.Y));
        return result;
    }
    
    public static DrawingPathGeometry ConvertRectangleToPath(Vector2D location, Vector2D size, double cornerRadius) {
        // Only an exact zero takes the plain path.
        if (cornerRadius == 0) {
            return ConvertRectangleToPath(location, size);
        }
        
        Vector2D r = size;
        // MathUtilities.Min is given the requested radius and half of each side, so that the arcs
        // on opposite corners cannot overlap. For size (100,40) and radius 30, the candidates are
        // 30, 50 and 20.
        double cr = MathUtilities.Min(cornerRadius, r.X / 2, r.Y / 2);
        
        Vector2D cr2 = new Vector2D(cr, cr);
        // The figure starts cr past the first corner along the first edge, so the last arc ends
        // exactly on this start point.
        DrawingPathGeometry result = new DrawingPathGeometry(new Vector2D(location.X + cr, location.Y), true, true);

        // Each edge line is followed by its clockwise corner arc, four times, and each line stops
        // cr short of the next corner.
        result.AddLine(new Vector2D(location.X + r.X - cr, location.Y));
        result.AddArc(cr2, 0, false, DrawingSweepDirection.Clockwise, new Vector2D(location.X + r.X, location.Y + cr));
        result.AddLine(new Vector2D(location.X + r.X, location.Y + r.Y - cr));
        result.AddArc(cr2, 0, false, DrawingSweepDirection.Clockwise, new Vector2D(location.X + r.X - cr, location.Y + r.Y));
        result.AddLine(new Vector2D(location.X + cr, location.Y + r.Y));
        result.AddArc(cr2, 0, false, DrawingSweepDirection.Clockwise, new Vector2D(location.X, location.Y + r.Y - cr));
        result.AddLine(new Vector2D(location.X, location.Y + cr));
        result.AddArc(cr2, 0, false, DrawingSweepDirection.Clockwise, new Vector2D(location.X + cr, location.Y));
        
        return result;
    }

    public static DrawingPathGeometry ConvertLineToPath(Vector2D startPoint, Vector2D endPoint) {
        DrawingPathGeometry result = new DrawingPathGeometry(startPoint, false, false); 
        result.AddLine(endPoint);
        return result;
    }

    public static DrawingPathGeometry ConvertPolylineToPath(IEnumerable<Vector2D> points) {
        // The input is copied to an array once, so it is enumerated only once. Null or empty input
        // gives an empty figure at Vector2D.Empty instead of throwing, and a single point gives a
        // figure with no segments.
        Vector2D[] pointArray = points?.ToArray();

        if (pointArray == null || pointArray.Length == 0) {
            return new DrawingPathGeometry(Vector2D.Empty, false, false);
        }

        DrawingPathGeometry result = new DrawingPathGeometry(pointArray[0], false, false);
        for (int i = 1; i < pointArray.Length; i++) {
            result.AddLine(pointArray[i]);
        }
        return result;
    }

    public static DrawingPathGeometry ConvertPolygonToPath(IEnumerable<Vector2D> points) {

        // A polygon is the polyline with both flags turned on afterwards, so empty input also
        // yields a closed, filled figure that has no segments.
        DrawingPathGeometry result = ConvertPolylineToPath(points);
        result.IsClosed = true;
        result.IsFilled = true;
        return result;
    }

    public static DrawingCubicBezierSegment ConvertQuadraticToCubic(Vector2D startPoint, DrawingQuadraticBezierSegment segment) {
        
        // Each cubic control point lies two thirds of the way from its end toward the quadratic
        // control point. For start (0,0), control (3,3) and end (6,0), this gives c1 = (2,2) and
        // c2 = (4,2). The start point is a parameter because the segment stores only its control
        // point and end point.
        Vector2D c1 = startPoint + 2/3.0 * (segment.ControlPoint - startPoint);
        Vector2D c2 = segment.EndPoint + 2/3.0 * (segment.ControlPoint - segment.EndPoint);

        return new DrawingCubicBezierSegment(c1, c2, segment.EndPoint);
    }
}
