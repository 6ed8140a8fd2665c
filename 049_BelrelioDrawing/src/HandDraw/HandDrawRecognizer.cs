/*
 * Classifies a freehand stroke as the figure that best fits it. It sets a tolerance from the
 * stroke size, decides whether the stroke is closed, and reduces it to corner points by a greedy
 * straight-run scan. Each candidate figure scores itself as an RMS distance of the stroke to its
 * ideal outline, and the lowest score wins. If even that exceeds the tolerance, a polyline is
 * tried, then an unknown figure that just keeps the raw points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.HandDraw
{
    public static class HandDrawRecognizer
    {
        /// <summary>
        /// Serves both as the minimum accuracy and as the divisor that scales accuracy to the
        /// stroke size.
        /// </summary>
        private const double DefaultAccuracy = 10;

        public static HandDrawFigure Recognize(IList<Vector2D> points, bool disableRecognition = false, bool autoClose = true, double accuracy = DefaultAccuracy)
        {
            var bounds = GeometryUtilities.CalculateBounds(points);

            // Larger strokes get a looser tolerance: a 300×200 stroke gives max(10, 200 / 10) =
            // 20.
            accuracy = Math.Max(accuracy, Math.Min(bounds.Width, bounds.Height) / DefaultAccuracy);

            // The stroke counts as closed when its ends are less than 3×accuracy apart: 60 units
            // at accuracy 20.
            bool isClosed = (points[0] - points[points.Count - 1]).Length < accuracy * 3;

            IList<Vector2D> polygon = FindPolygonCornerPoints(points, accuracy, isClosed);

            if (disableRecognition)
            {
                var figure = new HandDrawUnknown();
                // With recognition off, the figure is closed only if the stroke is closed and
                // autoClose is set.
                figure.Calculate(points, polygon, bounds, isClosed && autoClose, accuracy);
                return figure;
            }
            else
            {
                return FindBestFigure(points, polygon, isClosed, autoClose, bounds, accuracy);
            }
        }

        private static HandDrawFigure FindBestFigure(IList<Vector2D> points, IList<Vector2D> polygonPoints, bool isClosed, bool autoClose, Rectangle2D bounds, double accuracy)
        {
            // Ties keep the earlier candidate, because only a strictly smaller deviation replaces
            // it.
            var figures = new List<HandDrawFigure>
            {
                new HandDrawEllipse(),
                new HandDrawRectangle(),
                new HandDrawDiamond(),
                new HandDrawParallelogram(),
                new HandDrawTrapezoid(),
                new HandDrawLine()
            };

            double bestDeviation = double.MaxValue;

            HandDrawFigure bestFigure = null;

            foreach (HandDrawFigure figure in figures)
            {
                figure.Calculate(points, polygonPoints, bounds, isClosed, accuracy);

                var figureDeviation = figure.Deviation;

                // The null check makes the first candidate the initial best, even when it scores
                // double.MaxValue.
                if (bestFigure == null || figureDeviation < bestDeviation)
                {
                    bestFigure = figure;
                    bestDeviation = figureDeviation;
                }
            }

            if (bestDeviation > accuracy)
            {
                var polyline = new HandDrawPolyline();

                // The polyline gets isClosed as measured, while the unknown fallback below also
                // requires autoClose.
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

        /// <summary>
        /// Returns the RMS of each point's distance to the nearest polygon edge. For example,
        /// distances 3 and 4 give sqrt((9 + 16) / 2) ≈ 3.54.
        /// </summary>
        public static double CalculatePolygonDiviation(IList<Vector2D> points, IList<Vector2D> polygon)
        {
            double sqrDiviation = 0;

            foreach (var point in points)
            {
                double diviation = DistanceTo(point, polygon);
                sqrDiviation += diviation * diviation;
            }

            return Math.Sqrt(sqrDiviation / points.Count);
        }

        /// <summary>
        /// Polygon points are given in unit-square coordinates and mapped onto the bounds: (1, 1)
        /// becomes the bottom-right corner, TopLeft + Size.
        /// </summary>
        public static double CalculatePolygonNDiviation(IList<Vector2D> points, IList<Vector2D> polygon, Rectangle2D bounds)
        {
            return CalculatePolygonDiviation(points, polygon.Select(p => bounds.TopLeft + p.MultiplyComponents(bounds.Size)).ToList());
        }

        private static double DistanceTo(Vector2D point, IList<Vector2D> polygon)
        {
            double min = double.MaxValue;
            for (int i = 0; i < polygon.Count; i++)
            {
                var point1 = polygon[i];
                // The index wraps to the first point, so the edge from the last point back to the
                // first is always included.
                var point2 = polygon[(i + 1) % polygon.Count];

                var dist = GeometryUtilities.GetDistanceToLine(point, point1, point2);

                min = Math.Min(min, dist);
            }

            return min;
        }

        private static bool IsLine(IList<Vector2D> points, double accuracy)
        {
            // A run counts as straight while its RMS distance to the chord between its ends stays
            // below half the accuracy.
            return CalculatePolygonDiviation(points, new List<Vector2D> { points.First(), points.Last() }) < accuracy / 2;
        }

        /// <summary>
        /// Walks the stroke and grows a run of points until it stops being straight. The point
        /// before the break becomes a corner, and the run restarts from that corner. The first
        /// point is always a corner. The last point is added only for open strokes, so a closed
        /// square yields four corners, not five.
        /// </summary>
        public static IList<Vector2D> FindPolygonCornerPoints(IList<Vector2D> points, double accuracy, bool isClosed)
        {
            var polygonPoints = new List<Vector2D>();

            polygonPoints.Add(points[0]);

            var currentPointSet = new List<Vector2D>();

            for (int i = 0; i < points.Count; i++)
            {
                currentPointSet.Add(points[i]);

                if (currentPointSet.Count > 1 && !IsLine(currentPointSet, accuracy))
                {
                    polygonPoints.Add(points[i - 1]);

                    currentPointSet.Clear();
                    currentPointSet.Add(points[i - 1]);
                    currentPointSet.Add(points[i]);
                }
            }

            if (!isClosed)
            {
                polygonPoints.Add(points[points.Count - 1]);
            }

            return polygonPoints;
        }

        /// <summary>
        /// Drops each point within accuracy of the last kept point. Distance is measured from the
        /// last kept point, not the previous raw one, so slow drifts are kept once they add up.
        /// </summary>
        public static List<Vector2D> MergePoints(IList<Vector2D> sourcePoints, double accuracy)
        {
            var points = new List<Vector2D>();

            points.Add(sourcePoints[0]);

            var prevPoint = sourcePoints[0];

            for (int i = 1; i < sourcePoints.Count; i++)
            {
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
