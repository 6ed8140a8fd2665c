/*
 * Converts a point sequence into a Beziergon. CreateBeziergon thins the points twice with Sieve,
 * fits a spline through the survivors and copies each cubic segment's control points into point
 * displacements. CreatePolyline keeps every point as a linear point. Both finish in CloseShape,
 * which closes the path when its ends nearly meet and assigns the name and the "Normal" style.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams
{
    public static class ShapeUtilities
    {
        private const double SmoothMinimumPointDistance = 30;

        /// <summary>
        /// Upper bound on a point's distance from the sieve anchor, scaled by smoothFactor.
        /// </summary>
        private const double SmoothMaximumPointDistance = 200;

        private const double SmoothMaximumPointAngle = Math.PI / 8;

        /// <summary>
        /// Ends closer than this are merged and the shape is closed.
        /// </summary>
        private const double MinimumDistanceForClosing = 15;
        /// <summary>
        /// Needs at least one point, since Sieve reads ps[0]. The spline tension is 0.5 +
        /// smoothFactor/2, which is 1.0 for the default smoothFactor.
        /// </summary>
        public static Beziergon CreateBeziergon(IEnumerable<Vector2D> points, double smoothFactor = 1)
        {
            List<Vector2D> ps = points.ToList();
            ps = Sieve(ps, smoothFactor);
            ps = Sieve(ps, smoothFactor);

            var geometry = DrawingUtilities.BuildSplineCrossPoints(ps.ToArray(), 0.5 + smoothFactor / 2);


            Beziergon result = new Beziergon();
            result.Points.Add(new BeziergonPoint() { Position = geometry.StartPoint });
            // Two points give a straight cubic with control points at the thirds: (0,0) to (30,0)
            // yields displacement (10,0), so the controls sit at (10,0) and (20,0).
            if (ps.Count == 2)
            {
                var displacement = (ps[1] - ps[0]) / 3;
                result.Points[0].NextControlPointDisplacement = displacement;
                result.Points.Add(new BeziergonPoint() { Position = ps[1], PreviousControlPointDisplacement = -displacement });
            }
            else
                foreach (var item in geometry.Segments)
                {
                    // ControlPoint1 becomes the previous point's outgoing displacement;
                    // ControlPoint2 becomes the new point's incoming displacement, relative to the
                    // segment end.
                    DrawingCubicBezierSegment segment = item as DrawingCubicBezierSegment;
                    result.Points[result.Points.Count - 1].NextControlPointDisplacement = segment.ControlPoint1 - result.Points[result.Points.Count - 1].Position;
                    result.Points.Add(new BeziergonPoint()
                    {
                        Position = segment.EndPoint,
                        PreviousControlPointDisplacement = segment.ControlPoint2 - segment.EndPoint
                    });
                }
            CloseShape(result);
            return result;
        }

        public static Beziergon CreatePolyline(IEnumerable<Vector2D> points)
        {
            Beziergon result = new Beziergon();
            foreach (var item in points)
            {
                result.Points.Add(new BeziergonPoint()
                {
                    Position = item,
                    Mode = PathPointMode.Linear
                });
            }
            CloseShape(result);
            return result;
        }

        /// <summary>
        /// When the ends are within 15 units and there is more than one point, the last point is
        /// dropped. Its incoming displacement moves to the first point, so the closing segment
        /// keeps its curve.
        /// </summary>
        private static void CloseShape(Beziergon beziergon)
        {
            if ((beziergon.Points[0].Position - beziergon.Points.Last().Position).Length < MinimumDistanceForClosing && beziergon.Points.Count > 1)
            {
                beziergon.Points[0].PreviousControlPointDisplacement = beziergon.Points.Last().PreviousControlPointDisplacement;
                beziergon.Points.RemoveAt(beziergon.Points.Count - 1);
                beziergon.IsClosed = true;
            }
            beziergon.Name = LocalizationService.Current.GetString("Design", "Shape", "Shape");
            beziergon.StyleName = "Normal";
        }

        /// <summary>
        /// Greedy thinning. From the anchor, next advances over later points while three tests
        /// hold: the angle test passes, the distance to the anchor stays below pLim, and that
        /// distance keeps growing. Only the furthest accepted point is kept, and it becomes the new
        /// anchor; the first point is always kept.
        /// </summary>
        private static List<Vector2D> Sieve(List<Vector2D> ps, double smoothFactor = 1)
        {
            List<Vector2D> pss = new List<Vector2D>();
            pss.Add(ps[0]);
            int index = 0;

            // smoothFactor 1 gives angLim = π/8 and pLim = 200; smoothFactor 0.5 gives angLim =
            // 9π/16 and pLim = 100.
            double angLim = Math.PI - Math.PI * 7 / 8 * smoothFactor;
            double pLim = SmoothMaximumPointDistance * smoothFactor;

            int next;
            while (index < ps.Count - 1)
            {
                next = index + 1;
                for (int i = index + 2; i < ps.Count; i++)
                {
                    if (!(Math.PI - GeometryUtilities.GetAngleBy3Points(ps[index], ps[next], ps[i]) < angLim))
                        break;
                    // Points 50 apart along a line, when the angle test holds, reach anchor
                    // distances 100, 150 and 200. The 200 fails the strict test, so the point at
                    // 150 is kept.
                    if (!((ps[index] - ps[i]).Length < pLim))
                        break;
                    if (!((ps[index] - ps[i]).Length > (ps[index] - ps[i - 1]).Length))
                        break;
                    next = i;
                }
                pss.Add(ps[next]);
                index = next;
            }
            return pss;
        }
    }
}
