/*
 * Turns a freehand stroke into a figure. Recognize sizes a tolerance from the stroke's bounds,
 * decides whether the stroke is closed, and finds corner points once. Those corners and bounds go
 * to every candidate figure, and FindBestFigure keeps the one with the lowest Deviation. When no
 * candidate is within tolerance, it falls back to a polyline or HandDrawUnknown.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing.HandDraw
{
    public static class HandDrawRecognizer
    {
        /// <summary>
        /// Used both as the default tolerance and as the divisor that scales tolerance with stroke
        /// size.
        /// </summary>
        const double DefaultAccuracy = 10.0;

        public static HandDrawFigure Recognize(IList<Vector2D> points, bool disableRecognition = false, bool autoClose = true, double accuracy = DefaultAccuracy)
        {
            var maxDimension = GeometryUtilities.CalculateBounds(points);

            // Tolerance grows with the smaller side: bounds of 300 by 400 give max(10, 300/10) =
            // 30, while bounds of 200 by 50 keep 10.
            accuracy = System.Math.Max(accuracy, System.Math.Min(maxDimension.Width, maxDimension.Height)/DefaultAccuracy);

            // The stroke counts as closed when it ends within three tolerances of its start, for
            // example under 30 for tolerance 10; an empty list throws here.
            bool isClosed = (points[0] - points[points.Count - 1]).Length < accuracy * 3;
            var polygonPoints = FindPolygonCornerPoints(points, accuracy, isClosed);

            if (disableRecognition)
            {
                var unknown = new HandDrawUnknown();
                unknown.Calculate(points, polygonPoints, maxDimension, isClosed && autoClose, accuracy);
                return unknown;
            }
            else
            {
                return FindBestFigure(points, polygonPoints, isClosed, autoClose, maxDimension, accuracy);
            }
        }

        static HandDrawFigure FindBestFigure(IList<Vector2D> points, IList<Vector2D> polygonPoints, bool isClosed, bool autoClose, Rectangle2D bounds, double accuracy)
        {
            var candidates = new List<HandDrawFigure>();
            candidates.Add(new HandDrawEllipse());
            candidates.Add(new HandDrawRectangle());
            candidates.Add(new HandDrawDiamond());
            candidates.Add(new HandDrawParallelogram());
            candidates.Add(new HandDrawTrapezoid());
            candidates.Add(new HandDrawLine());

            // The null check lets the first candidate win even at double.MaxValue; later
            // candidates must be strictly lower, so ties keep list order.
            var best = double.MaxValue;
            HandDrawFigure bestFigure = null;

            foreach (var figure in candidates)
            {
                figure.Calculate(points, polygonPoints, bounds, isClosed, accuracy);
                var diviation = figure.Deviation;

                if (bestFigure == null || diviation < best)
                {
                    bestFigure = figure;
                    best = diviation;
                }
            }

            // When no shape is within tolerance, a polyline is taken if strictly under it;
            // otherwise the raw stroke is kept, closed only when autoClose allows.
            if (best > accuracy)
            {
                var polyline = new HandDrawPolyline();
                polyline.Calculate(points, polygonPoints, bounds, isClosed, accuracy);
                if (polyline.Deviation < accuracy)
                {
                    bestFigure = polyline;
                }
                else
                {
                    bestFigure = new HandDrawUnknown();
                    bestFigure.Calculate(points, polygonPoints, bounds, isClosed && autoClose, accuracy);
                }
            }

            return bestFigure;
        }

        public static double CalculatePolygonDiviation(IList<Vector2D> points, IList<Vector2D> polygon)
        {
            double diviation = 0;

            foreach (var point in points)
            {
                var d = DistanceTo(point, polygon);
                diviation += d * d;
            }

            // Root mean square: distances 3 and 4 give sqrt((9+16)/2) ≈ 3.54, and an empty point
            // list gives NaN.
            return System.Math.Sqrt(diviation / points.Count);
        }

        public static double CalculatePolygonNDiviation(IList<Vector2D> points, IList<Vector2D> polygon, Rectangle2D bounds)
        {
            // The polygon is given in unit coordinates and placed into bounds by offsetting from
            // TopLeft and scaling by bounds.Size.
            return CalculatePolygonDiviation(points, polygon.Select(p => bounds.TopLeft + p.MultiplyComponents(bounds.Size)).ToList());
        }

        static double DistanceTo(Vector2D point, IList<Vector2D> polygon)
        {
            double d = double.MaxValue;

            for (int i = 0; i < polygon.Count; i++)
            {
                var p0 = polygon[i];
                // The modulo adds the closing edge from the last vertex back to the first.
                var p1 = polygon[(i + 1)%polygon.Count];
                var distance = GeometryUtilities.GetDistanceToLine(point, p0, p1);
                d = System.Math.Min(d, distance);
            }

            return d;
        }

        static bool IsLine(IList<Vector2D> points, double accuracy)
        {
            // A run counts as straight while its points stay, in RMS terms, within half a
            // tolerance of the chord from its first to last point.
            return CalculatePolygonDiviation(points, new List<Vector2D> {points.First(), points.Last()}) < accuracy / 2;
        }

        public static IList<Vector2D> FindPolygonCornerPoints(IList<Vector2D> points, double accuracy, bool isClosed)
        {
            var polygonPoints = new List<Vector2D>();

            polygonPoints.Add(points[0]);
            var linePoints = new List<Vector2D>();

            for (int i = 0; i < points.Count; i++)
            {
                linePoints.Add(points[i]);

                // When one more point bends the run, the previous point becomes a corner and a new
                // run starts there, so neighbouring runs share it.
                if (linePoints.Count > 1 && !IsLine(linePoints, accuracy))
                {
                    polygonPoints.Add(points[i - 1]);
                    linePoints.Clear();
                    linePoints.Add(points[i - 1]);
                    linePoints.Add(points[i]);
                }
            }
            // Open strokes also keep their end point; closed strokes rely on the start point to
            // close the shape.
            if (!isClosed)
            {
                polygonPoints.Add(points[points.Count - 1]);
            }

            return polygonPoints;
        }

        public static List<Vector2D> MergePoints(IList<Vector2D> sourcePoints, double accuracy)
        {
            var points = new List<Vector2D>();
            points.Add(sourcePoints[0]);
            var prevPoint = sourcePoints[0];

            for (int i = 1; i < sourcePoints.Count; i++)
            {
                // Distance is measured to the last kept point: with accuracy 5, x = 0, 3, 6, 8, 12
                // keeps 0, 6 and 12.
                if ((prevPoint - sourcePoints[i]).Length > accuracy)
                {
                    prevPoint = sourcePoints[i];
                    points.Add(prevPoint);
                }
            }

            return points;
        }
    }
}
