/*
 * Fits a closed four-corner stroke to a parallelogram whose top edge is shifted right and whose
 * bottom edge is shifted left by the same inset. Process hands the figure to the processor's
 * parallelogram overload.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawParallelogram : HandDrawPolygonBase
    {
        private double bx1;

        protected override int CornersCount => 4;

        protected override List<Vector2D> GetDesiredCorners(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            // The inset is measured from the stroke's corners that lie within Accuracy/2 of the
            // bounds' top. It is the X of the one GetBestMatch selects by smaller X, minus
            // Bounds.Left.
            bx1 = polygonPoints.Where(p => System.Math.Abs(p.Y - Bounds.Top) < Accuracy / 2).GetBestMatch((p1, p2) => p1.X < p2.X).X - Bounds.Left;

            // A small inset counts as a rectangle, not a parallelogram: with Accuracy 10, an inset
            // of 15 is below 20, and the figure is excluded.
            Exclude = System.Math.Abs(bx1) < Accuracy * 2;

            return new List<Vector2D> {
                new Vector2D(Bounds.Left + bx1, Bounds.Top),
                new Vector2D(Bounds.Right, Bounds.Top),
                new Vector2D(Bounds.Right - bx1, Bounds.Bottom),
                new Vector2D(Bounds.Left, Bounds.Bottom) };
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
