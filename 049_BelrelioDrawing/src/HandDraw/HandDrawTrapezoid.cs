/*
 * Fits a closed four-corner stroke to a symmetric trapezoid whose top edge is inset equally from
 * both sides and whose bottom edge spans the full bounds. Process hands it to the processor's
 * trapezoid overload.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawTrapezoid : HandDrawPolygonBase
    {
        private double bx1;

        protected override int CornersCount => 4;

        protected override List<Vector2D> GetDesiredCorners(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            // The inset comes from the corner near the top that GetBestMatch selects by smaller X,
            // measured from Bounds.Left. The same inset is applied to both top corners.
            bx1 = polygonPoints.Where(p => System.Math.Abs(p.Y - Bounds.Top) < Accuracy / 2).GetBestMatch((p1, p2) => p1.X < p2.X).X - Bounds.Left;

            // Insets under twice Accuracy are excluded, so near-rectangles score double.MaxValue
            // here.
            Exclude = System.Math.Abs(bx1) < Accuracy * 2;

            return new List<Vector2D> {
                new Vector2D(Bounds.Left + bx1, Bounds.Top),
                new Vector2D(Bounds.Right - bx1, Bounds.Top),
                new Vector2D(Bounds.Right, Bounds.Bottom),
                new Vector2D(Bounds.Left, Bounds.Bottom) };
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
