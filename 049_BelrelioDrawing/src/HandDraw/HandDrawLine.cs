/*
 * Treats the stroke as a straight segment from its first to its last point. The score is the
 * polygon deviation of every point from that segment, doubled.
 */
using System.Linq;
using System.Collections.Generic;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawLine : HandDrawFigure
    {
        public Vector2D StartPoint { get; private set; }

        public Vector2D EndPoint { get; private set; }

        protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            // First and Last throw on an empty list, so at least one point is required; the
            // endpoints are set here as side effects of scoring.
            StartPoint = points.First();
            EndPoint = points.Last();
            return HandDrawRecognizer.CalculatePolygonDiviation(points, new List<Vector2D> { StartPoint, EndPoint }) * 2;
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
