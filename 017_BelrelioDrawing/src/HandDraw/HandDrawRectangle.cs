/*
 * Scores a stroke as a rectangle. Open strokes, or strokes whose corner list is not exactly four
 * points, get double.MaxValue. Otherwise the score is the RMS distance to the unit-square outline
 * stretched over Bounds. Process hands the figure to the processor's rectangle overload.
 */
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawRectangle : HandDrawFigure
    {
        protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            if (!IsClosed || polygonPoints.Count != 4)
            {
                return double.MaxValue;
            }

            return HandDrawRecognizer.CalculatePolygonNDiviation(points, new List<Vector2D>
            {
                new Vector2D(0, 0),
                new Vector2D(0, 1),
                new Vector2D(1, 1),
                new Vector2D(1, 0),
            }, Bounds);
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
