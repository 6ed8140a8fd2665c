/*
 * Scores a closed four-corner stroke against the axis-aligned rectangle that fills its bounds.
 * Process hands it to the processor's rectangle overload.
 */
using System.Collections.Generic;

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

            // The corners (0,0), (0,1), (1,1) and (1,0) are unit-square coordinates that
            // CalculatePolygonNDiviation stretches onto Bounds, so the fit is always the full
            // bounding box.
            return HandDrawRecognizer.CalculatePolygonNDiviation(points, new List<Vector2D>
                {
                    new Vector2D(0, 0),
                    new Vector2D(0,1),
                    new Vector2D(1,1),
                    new Vector2D(1,0)
                }, Bounds);
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
