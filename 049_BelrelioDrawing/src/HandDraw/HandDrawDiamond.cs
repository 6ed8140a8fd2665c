/*
 * Scores a stroke as a diamond: the rhombus whose corners sit on the midpoints of the bounding
 * box's sides.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawDiamond : HandDrawFigure
    {
        protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            // An open stroke, or a simplified polygon without exactly four vertices, gets the
            // largest possible deviation.
            if (!IsClosed || polygonPoints.Count != 4)
            {
                return double.MaxValue;
            }
            // The template corners are given in unit coordinates and passed together with Bounds.
            return HandDrawRecognizer.CalculatePolygonNDiviation(points, new List<Vector2D> { new Vector2D(.5, 0), new Vector2D(1, .5), new Vector2D(.5, 1), new Vector2D(0, .5) }, Bounds);
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
