/*
 * Draws a bifold flap as two thin parallelogram leaves per flap. FloorPlanFlap.DrawContent calls
 * DrawLeftFlap, and for the Double kind also DrawRightFlap, and each hands a span to DrawBifold.
 * DrawBifold finds the angle at which a leaf reaches the middle of that span, then draws the leaf
 * and its mirrored copy.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a bifold flap.
    /// </summary>
    [StoredClass("FloorPlans.Bifold")]
    public class FloorPlanBifold: FloorPlanFlap
    {
        /// <summary>
        /// Gets a length of the bifolds.
        /// <see cref="FloorPlanFlap"/>
        /// </summary>
        protected double BifoldLength => Math.Max(1,
            Kind == FloorPlanFlapKind.Single ? (AbsoluteWidth - 2 * Border) / 2 : (AbsoluteWidth - 2 * Border) / 4);

        /// <summary>
        /// Gets a thickness of the bifolds.
        /// </summary>
        protected virtual double BifoldThickness => Math.Min(8, AbsoluteWidth / 20);

        /// <summary>
        /// Draws a bifold flap.
        /// </summary>
        /// <param name="context">
        /// Drawing context.
        /// </param>
        /// <param name="left">Left side of the flap.</param>
        /// <param name="right">Right side of the flap.</param>
        /// <param name="canChangeLeft">Whether the left side may be moved when the flap is too narrow.</param>
        private void DrawBifold(IDrawingContext context, double left, double right, bool canChangeLeft)
        {
            // A span narrower than two leaf thicknesses is widened by the shortfall. Only the end
            // that is not pinned to a border moves.
            if (right - left < 2 * BifoldThickness)
            {
                double dif = 2 * BifoldThickness - (right - left);

                if (canChangeLeft)
                {
                    left -= dif;
                }
                else
                {
                    right += dif;
                }
            }

            double c = (left + right) / 2 - left;
            double a = BifoldLength;
            double b = BifoldThickness;

            // Solves a·cosθ + b·sinθ = c as a quadratic in cosθ, where the left side is the x
            // reach of the outer corner p5; u is the discriminant. Example: a = 45, b = 5, c = 27
            // gives cosines of about 0.681 and 0.504.
            double u = 4 * c*c*a*a - 4 * (a*a + b*b) * (c*c - b*b);
            double cos1 = (2 * c * a + Math.Sqrt(u)) / 2 / (a * a + b * b);
            double cos2 = (2 * c * a - Math.Sqrt(u)) / 2 / (a * a + b * b);

            // Clamping keeps rounding error from pushing a cosine outside the Acos domain.
            double extrapolationAngle1 = Math.Acos(MathUtilities.Clamp(cos1, -1, 1));
            double extrapolationAngle2 = Math.Acos(MathUtilities.Clamp(cos2, -1, 1));

            // The smaller angle is used only when it is below 10 degrees. In the example, 47.1
            // degrees is not, so about 59.7 degrees is used, and 45·cos + 5·sin of it gives 27.
            double extrapolation = extrapolationAngle1 < GeometryUtilities.ConvertToRadians(10) ? extrapolationAngle1 : extrapolationAngle2;

            // p3 is the hinge, p4 the leaf tip and p5 the tip offset by the thickness; p6 closes
            // the parallelogram.
            var p3 = GetPoint(left, -Height / 2);
            var p4 = GetPoint(left + a * Math.Cos(extrapolation), -(Height / 2 + a * Math.Sin(extrapolation)));
            var p5 = GetPoint(left + a * Math.Cos(extrapolation) + b * Math.Cos(extrapolation - Math.PI/2),
                -(Height/2 + a * Math.Sin(extrapolation) + b * Math.Sin(extrapolation - Math.PI / 2)));
            var p6 = p5 + (p3 - p4);

            var center = GetPoint(left, 0);
            var right1 = GetPoint(right, 0);
            // GeometryUtilities.Mirror reflects each corner against the two y = 0 points at left
            // and right, giving the second leaf.
            var p3M = GeometryUtilities.Mirror(center, right1, p3);
            var p4M = GeometryUtilities.Mirror(center, right1, p4);
            var p5M = GeometryUtilities.Mirror(center, right1, p5);
            var p6M = GeometryUtilities.Mirror(center, right1, p6);

            DrawWhitePolygon(context, new[] {p3, p4, p5, p6}, null);
            DrawWhitePolygon(context, new[] {p3M, p4M, p5M, p6M}, null);
        }

        /// <inheritdoc />
        protected override void DrawLeftFlap(IDrawingContext context, double length)
        {
            // The left flap is pinned at the left border and spans length·(1 − RelativeClearance),
            // so only its right end may be pushed out.
            DrawBifold(context, - AbsoluteWidth / 2 + Border,
                - AbsoluteWidth / 2 + Border + length * (1 - RelativeClearance), false);
        }

        /// <inheritdoc />
        protected override void DrawRightFlap(IDrawingContext context, double length)
        {
            // Mirror of the left flap: it is pinned at the right border, so only its left end may
            // move.
            DrawBifold(context, AbsoluteWidth / 2 - Border - length * (1 - RelativeClearance),
                AbsoluteWidth / 2 - Border, true);
        }
    }
}
