/*
 * Measures how far a closed stroke lies from the ellipse inscribed in its bounding box, as a
 * root-mean-square distance divided by 1.2; an open stroke gets the largest double.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawEllipse : HandDrawFigure
    {
        protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            if (!IsClosed)
            {
                return double.MaxValue;
            }
            var center = Bounds.Center;
            var d = 0.0;
            foreach (var point in points)
            {
                var angle = (point - center).Angle;
                // Each point is compared with the ellipse point at the same angle around the
                // centre: centre (0,0), width 4, height 2 and point (3,0) give angle 0, ellipse
                // point (2,0) and distance 1.
                var l = (new Vector2D(center.X + Bounds.Width / 2 * Math.Cos(angle), center.Y + Bounds.Height / 2 * Math.Sin(angle)) - point).Length;
                d += l * l;
            }
            // Distances 1 and 3 give sqrt((1+9)/2) ≈ 2.24, then ≈ 1.86 after dividing by 1.2.
            return Math.Sqrt(d / points.Count) / 1.2;
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
