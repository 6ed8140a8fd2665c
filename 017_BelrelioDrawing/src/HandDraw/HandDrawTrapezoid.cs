/*
 * Fits a symmetric trapezoid to a stroke: the top edge is inset from both sides by the same
 * amount, and the bottom edge spans Bounds.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawTrapezoid : HandDrawPolygonBase
    {
        double bx1;
        protected override int CornersCount { get { return 4; } }

        protected override List<Vector2D> GetDesiredCorners(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            // Among the corner points within half a tolerance of Bounds.Top, one is chosen by
            // GetBestMatch with an X-less-than comparison.
            var pointUpper = polygonPoints.Where(p => System.Math.Abs(p.Y - Bounds.Top) < Accuracy / 2).GetBestMatch((p1, p2) => p1.X < p2.X);
            bx1 = pointUpper.X - Bounds.Left;

            // With Left 0, width 100 and a top corner at x 20, the top runs from 20 to 80; an
            // inset under two tolerances sets Exclude.
            Exclude = System.Math.Abs(bx1) < Accuracy * 2;

            return new List<Vector2D>
            {
                new Vector2D(Bounds.Left + bx1, Bounds.Top),
                new Vector2D(Bounds.Right - bx1, Bounds.Top),
                new Vector2D(Bounds.Right, Bounds.Bottom),
                new Vector2D(Bounds.Left, Bounds.Bottom),
            };
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
