/*
 * Turns a list of points into a Beziergon. CreateBeziergon thins the points with two Sieve passes,
 * fits a spline through what remains and copies its cubic segments into per-point control
 * displacements. CreatePolyline instead keeps every point as a corner. Both finish with
 * CloseShape, which closes the figure when its ends nearly meet and assigns the localized name and
 * normal style.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public static class ShapeUtilities
    {
        #region Constants

        private const double SmoothMinimumPointDistance = 30;
        private const double SmoothMaximumPointDistance = 200;
        private const double SmoothMaximumPointAngle = MathConstants.RightAngle / 2;
        private const double MinimumDistanceForClosing = 15;

        #endregion

        #region Methods

        public static Beziergon CreateBeziergon(IEnumerable<Vector2D> points, double smoothFactor = 1)
        {
            var filteredPoints = points.ToList();
            // The second pass can drop points the first one kept. smoothFactor scales both passes
            // and also the spline tension, 0.5 + smoothFactor / 2, which is 1 at the default
            // factor.
            filteredPoints = Sieve(filteredPoints, smoothFactor);
            filteredPoints = Sieve(filteredPoints, smoothFactor);
            var geometry = DrawingUtilities.BuildSplineCrossPoints(filteredPoints.ToArray(), 0.5 + smoothFactor / 2);
            var beziergon = new Beziergon();
            beziergon.Points.Add(new BeziergonPoint { Position = geometry.StartPoint });
            // With only two points the shape is a straight cubic whose control points lie one
            // third of the way along from each end.
            if (filteredPoints.Count == 2)
            {
                var delta = (filteredPoints[1] - filteredPoints[0]) / 3;
                beziergon.Points[0].NextControlPointDisplacement = delta;
                beziergon.Points.Add(new BeziergonPoint { Position = filteredPoints[1], PreviousControlPointDisplacement = -delta });
            }
            else
                foreach (var segment in geometry.Segments)
                {
                    var geom = segment as DrawingCubicBezierSegment;
                    // Displacements are stored relative to their own point, so ControlPoint1 is
                    // offset from the previous end point and ControlPoint2 from the new one.
                    beziergon.Points[beziergon.Points.Count - 1].NextControlPointDisplacement = geom.ControlPoint1 - beziergon.Points[beziergon.Points.Count - 1].Position;
                    beziergon.Points.Add(new BeziergonPoint { Position = geom.EndPoint, PreviousControlPointDisplacement = geom.ControlPoint2 - geom.EndPoint });
                }
            CloseShape(beziergon);
            return beziergon;
        }

        public static Beziergon CreatePolyline(IEnumerable<Vector2D> points)
        {
            var res = new Beziergon();
            foreach (var p in points)
                res.Points.Add(new BeziergonPoint { Position = p, Mode = BeziergonPointMode.Corner });
            CloseShape(res);
            return res;
        }

        private static void CloseShape(Beziergon beziergon)
        {
            // Example: ends at (0, 0) and (3, 4) are 5 apart, which is under 15. The last point is
            // dropped, its incoming control offset moves to the first point, and the shape is
            // marked closed.
            if (beziergon.Points.Count > 1 && (beziergon.Points[0].Position - beziergon.Points.Last().Position).Length < MinimumDistanceForClosing)
            {
                beziergon.Points[0].PreviousControlPointDisplacement = beziergon.Points.Last().PreviousControlPointDisplacement;
                beziergon.Points.RemoveAt(beziergon.Points.Count - 1);
                beziergon.IsClosed = true;
            }
            beziergon.Name = LocalizationService.Current.GetString(
                "Design", "Shape", "Shape");
            beziergon.StyleName = DrawingStyleManager.NormalStyleName;
        }

        /// <summary>
        /// Greedy thinning. From anchor ps[i], next advances while each later point lies farther
        /// from the anchor, stays within maxDistance and stays short of the angle limit; ps[next]
        /// is then kept and becomes the new anchor. ps must hold at least one point, and the last
        /// point always ends up in the result.
        /// </summary>
        private static List<Vector2D> Sieve(List<Vector2D> ps, double smoothFactor = 1)
        {
            var res = new List<Vector2D>();
            res.Add(ps[0]);
            int i = 0;
            // At smoothFactor 1, maxAngle equals SmoothMaximumPointAngle and maxDistance is 200.
            // Lower factors raise maxAngle toward StraightAngle and shrink the distance, for
            // example to 100 at 0.5.
            double maxAngle = MathConstants.StraightAngle - (MathConstants.StraightAngle - SmoothMaximumPointAngle) * smoothFactor;
            double maxDistance = SmoothMaximumPointDistance * smoothFactor;
            while (i < ps.Count - 1)
            {
                int next = i + 1;
                for (int j = i + 2; j < ps.Count; j++)
                {
                    if (MathConstants.StraightAngle - GeometryUtilities.GetAngleBy3Points(ps[i], ps[next], ps[j]) >= maxAngle)
                        break;
                    if ((ps[i] - ps[j]).Length >= maxDistance)
                        break;
                    if ((ps[i] - ps[j]).Length > (ps[i] - ps[j - 1]).Length)
                        next = j;
                    else
                        break;
                }
                res.Add(ps[next]);
                i = next;
            }
            return res;
        }

        #endregion
    }
}
