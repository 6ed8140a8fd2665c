using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Bifold hitch for the floor plan.
    /// </summary>
    [StoredClass("FloorPlans.Bifold")]
    public class FloorPlanBifold : FloorPlanFlap
    {
        #region Private properties for calculation

        /// <summary>
        /// Gets the length of the bi-fold.
        /// </summary>
        protected double BifoldLength
        {
            get
            {
                // Each flap folds into two leaves, so a leaf is half the flap; for Double the flap
                // is half the span, which makes a leaf a quarter. The minimum of 1 keeps the angle
                // solution finite.
                return Math.Max(1, Kind == FloorPlanFlapKind.Single ? (AbsoluteWidth - 2 * Border) / 2 : (AbsoluteWidth - 2 * Border) / 4);
            }
        }

        /// <summary>
        /// Gets thickness of the bi-fold.
        /// </summary>
        protected virtual double BifoldThickness
        {
            get
            {
                // The leaf thickness is width/20, capped at 8; a width of 100 gives 5, and a width
                // of 400 gives 8.
                return Math.Min(8, AbsoluteWidth / 20);
            }
        }

        #endregion Private properties for calculation

        #region Protected methods

        /// <summary>
        /// Draws a single bi-fold.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        /// <param name="left">Left bound of the plaf.</param>
        /// <param name="right">Right bound of the plaf.</param>
        /// <param name="canChangeLeft">Specifies whether the left point can be shifted when widening the flap.</param>
        private void DrawBifold(IDrawingContext context, double left, double right, bool canChangeLeft)
        {
            double addDistanceBetweenPoints;
            // A span narrower than two leaf thicknesses is widened, so that the fold has room.
            // Only the outer end moves, and the wall-side end stays put.
            if (right - left < 2 * BifoldThickness)
            {
                addDistanceBetweenPoints = 2 * BifoldThickness - (right - left);
                if (canChangeLeft)
                    left -= addDistanceBetweenPoints;
                else
                    right += addDistanceBetweenPoints;
            }

            var center = (left + right) / 2;
            var halfWidth = center - left;
            var l = BifoldLength;
            var d = BifoldThickness;
            // This solves l·cos a + d·sin a = halfWidth for cos a as a quadratic, so that the
            // leaf's outer corner lands on the span's midpoint.
            var diskr = 4 * halfWidth * halfWidth * l * l - 4 * (l * l + d * d) * (halfWidth * halfWidth - d * d);
            var cosValue1 = (2 * halfWidth * l + Math.Sqrt(diskr)) / 2 / (l * l + d * d);
            var cosValue2 = (2 * halfWidth * l - Math.Sqrt(diskr)) / 2 / (l * l + d * d);
            // The clamp keeps Acos defined when rounding or a negative discriminant pushes a root
            // outside −1..1.
            var angle1 = Math.Acos(MathUtilities.Clamp(cosValue1, -1, 1));
            var angle2 = Math.Acos(MathUtilities.Clamp(cosValue2, -1, 1));
            // The root under 10° is the nearly closed fold, and it is taken only when it is that
            // small; otherwise the other root is used.
            var alpha = angle1 < (10.0).ConvertToRadians() ? angle1 : angle2;

            // Points
            var lt = GetPoint(left, -Height / 2);
            var rt = GetPoint(left + l * Math.Cos(alpha), -(Height / 2 + l * Math.Sin(alpha)));
            var rb = GetPoint(left + l * Math.Cos(alpha) + d * Math.Cos(alpha - Math.PI / 2), -(Height / 2 + l * Math.Sin(alpha) + d * Math.Sin(alpha - Math.PI / 2)));
            // lb completes the parallelogram: it is rb shifted by the edge vector from rt to lt.
            var lb = rb + (lt - rt);
            var middleLeft = GetPoint(left, 0);
            var middleRight = GetPoint(right, 0);
            // The second leaf mirrors the first across the span's perpendicular bisector, which
            // gives a symmetric fold.
            var lt1 = GeometryUtilities.Mirror(middleLeft, middleRight, lt);
            var rt1 = GeometryUtilities.Mirror(middleLeft, middleRight, rt);
            var rb1 = GeometryUtilities.Mirror(middleLeft, middleRight, rb);
            var lb1 = GeometryUtilities.Mirror(middleLeft, middleRight, lb);
            DrawWhitePolygon(context, new Vector2D[] { lt, rt, rb, lb });
            DrawWhitePolygon(context, new Vector2D[] { lt1, rt1, rb1, lb1 });
        }

        #endregion Protected methods

        #region FloorPlanFlap implementation

        /// <summary>
        /// Draws the left flap.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        /// <param name="length">Length of the flap.</param>
        protected override void DrawLeftFlap(IDrawingContext context, double length)
        {
            // The left flap is anchored at the inner left edge and shrinks toward it as the
            // clearance grows, so canChangeLeft is false.
            DrawBifold(context, -AbsoluteWidth / 2 + Border, -AbsoluteWidth / 2 + Border + length * (1 - RelativeClearance), false);
        }

        /// <summary>
        /// Draws the right flap.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        /// <param name="length">Length of the flap.</param>
        protected override void DrawRightFlap(IDrawingContext context, double length)
        {
            // The right flap is anchored at the inner right edge, so only its left bound may shift
            // when it is widened.
            DrawBifold(context, AbsoluteWidth / 2 - Border - length * (1 - RelativeClearance), AbsoluteWidth / 2 - Border, true);
        }

        #endregion FloorPlanFlap implementation
    }
}
