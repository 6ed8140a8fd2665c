/*
 * Shared scoring for polygon figures with a fixed corner count: a closed stroke with the right
 * number of corners is compared, as RMS distance, with the corners a subclass builds from Bounds.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.HandDraw
{
    public abstract class HandDrawPolygonBase : HandDrawFigure
    {
        protected abstract List<Vector2D> GetDesiredCorners(IList<Vector2D> points, IList<Vector2D> polygonPoints);

        protected virtual int CornersCount { get; private set; }

        protected bool Exclude { get; set; }        

        protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            // Open strokes and wrong corner counts score double.MaxValue, so they can never be
            // chosen over any figure with a finite score.
            if (!IsClosed || polygonPoints.Count != CornersCount)
            {
                return double.MaxValue;
            }

            List<Vector2D> corners = GetDesiredCorners(points, polygonPoints);

            // Exclude is read only after GetDesiredCorners, because subclasses set it there.
            if (Exclude)
            {
                return double.MaxValue;
            }

            return HandDrawRecognizer.CalculatePolygonDiviation(points, corners);
        }
    }
}
