/*
 * Treats the stroke's detected corners as a polyline, keeps them read-only in Points and flags
 * zig-zag shapes as erasing gestures. The recognizer uses it as a fallback when no regular figure
 * fits. Process hands it to the processor's polyline overload.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawPolyline : HandDrawFigure
    {
        public IList<Vector2D> Points { get; private set; }

        public bool IsEraser { get; private set; }

        /// <summary>
        /// Sums the lengths of consecutive segments; with fewer than two points the loop does not
        /// run and the result is 0.
        /// </summary>
        private double CalculateLenght(IList<Vector2D> points)
        {
            double lenght = 0.0;
            for (int i = 0; i < points.Count - 1; i++)
            {
                lenght += (points[i] - points[i + 1]).Length;
            }
            return lenght;
        }

        protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            Points = new ReadOnlyCollection<Vector2D>(polygonPoints);

            // Divides by the point count, not the segment count: corners spanning segments of 100
            // and 80 give 180 / 3 = 60. With Accuracy 10 that just clears the threshold of 60.
            double length = CalculateLenght(Points) / Points.Count;

            if (length < Accuracy * 6)
            {
                return double.MaxValue;
            }

            // Corners are found again with twice the tolerance and as an open path, so small
            // wiggles do not count toward the eraser test.
            var  realPolygon = HandDrawRecognizer.FindPolygonCornerPoints(points, Accuracy * 2, false);

            IsEraser = realPolygon.Count >= 4 && realPolygon.Count <= 10 && CheckEraserShape(realPolygon);

            // The score uses the corners from the recognizer (Points), not the coarser set used
            // for the eraser test.
            return HandDrawRecognizer.CalculatePolygonDiviation(points, Points);
        }

        private bool CheckEraserShape(IList<Vector2D> polygonPoints)
        {
            // The reference axis runs from the middle of the first segment to the middle of the
            // last one.
            var commonLine = new Line2D((polygonPoints[0] + polygonPoints[1]) / 2, (polygonPoints[polygonPoints.Count - 2] + polygonPoints[polygonPoints.Count - 1]) / 2);

            // Each inner segment, extended, must cross the axis at a point that IsPointOnLine
            // accepts as on that segment within Accuracy*6. That means the stroke has to go back
            // and forth across the axis.
            for (int i = 1; i < polygonPoints.Count - 2; i++)
            {
                var cross = Line2D.Cross(commonLine, new Line2D(polygonPoints[i], polygonPoints[i + 1]));

                if (!GeometryUtilities.IsPointOnLine(polygonPoints[i], polygonPoints[i + 1], cross, Accuracy * 6))
                {
                    return false;
                }
            }

            return true;
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
