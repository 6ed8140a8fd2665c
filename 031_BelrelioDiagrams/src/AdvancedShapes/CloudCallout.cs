/*
 * Draws a cloud as eight bulging cubic arcs around an octagon. The octagon's corners come from two
 * control points mirrored across the shape. When IsCallout is set, it also draws a trail of
 * growing circles from the callout source toward the midpoint of the base class's left and right
 * attach points. Both control points are stored as fractions of Size. Their absolute setters clamp
 * them below one half so that mirrored corners cannot cross.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.CloudCallout")]
    public class CloudCallout : CalloutBase
    {
        /// <summary>
        /// Default fractions: left-side x inset and top y inset of the octagon.
        /// </summary>
        public static readonly AutomatedPropertyKey FirstControlPointPropertyKey =
            new AutomatedPropertyKey(new Vector2D(0.125, 0.25));


        [UpdatesVisuals]
        [UpdateConnections]
        [AutomatedProperty(IsNotNull = true)]
        public Vector2D FirstControlPoint
        {
            get { return (Vector2D)GetValue(FirstControlPointPropertyKey); }
            set { SetValue(FirstControlPointPropertyKey, value); }
        }

        public Vector2D AbsoluteFirstControlPoint
        {
            get { return FirstControlPoint.MultiplyComponents(Size); }
            set
            {
                // A near-zero Square skips the update before Size is divided, leaving the stored
                // point unchanged.
                if (Square < 1e-9) return;
                // Clamping to 0.499 keeps each corner short of its mirror (x below width - x), so
                // the octagon never folds over itself.
                FirstControlPoint = new Rectangle2D(Vector2D.Empty, 
                                             new Vector2D(0.499, 0.499)).Clamp(value.DivideComponents(Size));
            }
        }



        public static readonly AutomatedPropertyKey SecondControlPointPropertyKey =
            new AutomatedPropertyKey(new Vector2D(0.375, 0.16666666666666666));


        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        [UpdateConnections]
        public Vector2D SecondControlPoint
        {
            get { return (Vector2D)GetValue(SecondControlPointPropertyKey); }
            set { SetValue(SecondControlPointPropertyKey, value); }
        }

        public Vector2D AbsoluteSecondControlPoint
        {
            get { return SecondControlPoint.MultiplyComponents(Size); }
            set
            {
                if (Square < 1e-9) return;
                SecondControlPoint = new Rectangle2D(Vector2D.Empty,
                                              new Vector2D(0.499, 0.499)).Clamp(value.DivideComponents(Size));
            }
        }

        /// <summary>
        /// Both Bezier control points are the chord ends shifted by the same offset of length k,
        /// perpendicular to the chord, which bulges the arc outward; the segment starts wherever
        /// the path currently ends. For start (0,0), finish (10,0) and k 2, the control points lie
        /// 2 units off the chord, above (0,0) and (10,0).
        /// </summary>
        private static DrawingSegment BuildDrawingArc(Vector2D start, Vector2D finsih, double k)
        {
            var a = finsih - start;
            var o = a.Rotate(-Math.PI / 2).GetNormalized() * k;
            var p1 = start + o;
            var p2 = finsih + o;

            return new DrawingCubicBezierSegment(p1, p2, finsih);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawMain(context);

            if (IsCallout)
            {
                DrawEllipseSet(context);
            }
        }

        private void DrawMain(IDrawingContext context)
        {
            var width = Size.X;
            var height = Size.Y;
            var leftX = AbsoluteFirstControlPoint.X;
            var upY = AbsoluteFirstControlPoint.Y;
            var rightX = AbsoluteSecondControlPoint.X;
            var downY = AbsoluteSecondControlPoint.Y;

            // Corners run from the left side up, across the top, down the right and back along the
            // bottom; for a 100x60 shape with default points they are (12.5,45), (12.5,15),
            // (37.5,10), (62.5,10), (87.5,15), (87.5,45), (62.5,50), (37.5,50).
            var points = new[]
                {
                    new Vector2D(leftX, height - upY),
                    new Vector2D(leftX, upY),
                    new Vector2D(rightX, downY),
                    new Vector2D(width - rightX, downY),
                    new Vector2D(width - leftX, upY),
                    new Vector2D(width - leftX, height - upY),
                    new Vector2D(width - rightX, height - downY),
                    new Vector2D(rightX, height - downY)
                };

            const int s = 8;

            // Bulge for the four slanted corner edges; in the 100x60 example (12.5+37.5+15+10)/7
            // is about 10.7.
            var r = (leftX + rightX + upY + downY)/7;

            const double cf = 1.333;
            // Entries 0 and 4 are the vertical sides, bulged by leftX*1.333 (about 16.7 in the
            // example); entries 2 and 6 are the top and bottom middles, bulged by downY*1.333
            // (about 13.3).
            var k = new[]
                {
                    leftX*cf, r, downY*cf, r, leftX*cf, r, downY*cf, r
                };

            var geom = new DrawingPathGeometry(points[0]);

            for (int i = 0; i < s; i++)
            {
                // The modulo joins the last corner back to points[0], closing the outline.
                geom.Add(BuildDrawingArc(points[i], points[(i + 1) % s], k[i]));
            }

            this.DrawGeometry(context, geom);
        }

        private void DrawEllipseSet(IDrawingContext context)
        {
            var controlPoint = ActualControlPoint;
            var left = LeftControlPoint;
            var right = RightControlPoint;
            var attachPoint = (left + right) / 2;

            var length = (attachPoint - controlPoint).Length;

            // The starting radius is (width+height)/20, held between 1 and 7; for 100x60 that is
            // 8, clamped to 7.
            var r = Math.Max(1, Math.Min(7, (Size.X + Size.Y)/20));

            var k = 0.0;
            // The minimum step is a fifth of the path, so five circles can spread across its whole
            // length.
            var coef = length / 5;

            var maxR = Math.Min(Size.X, Size.Y)/4;

            // The growth factor is the fourth root of maxR/r, capped at 1.5; for 100x60, maxR is
            // 15 and deltaR is about 1.21.
            var deltaR = Math.Min(1.5, Math.Sqrt(Math.Sqrt(maxR / r)));

            // k is the distance travelled from the control point; the loop stops after five
            // circles or once it passes the attach point.
            for (int i = 0; i < 5 && k < length; i++)
            {
                DrawEllipse(context, k/length, r);

                var newR = Math.Min(r*deltaR, maxR);

                // Each step is 1.5 times the sum of the current and next radius, but never less
                // than coef.
                var delta = (r + newR)*1.5;
                if(delta < coef) delta = coef;
                
                k += delta;
                r = newR;
            }
        } 

        /// <summary>
        /// k is a fraction from 0 at the callout source to 1 at the attach point; pos is shifted by
        /// half the size so the circle is centred on that point.
        /// </summary>
        private void DrawEllipse(IDrawingContext context, double k, double r)
        {
            var controlPoint = ActualControlPoint;
            var left = LeftControlPoint;
            var right = RightControlPoint;
            var attachPoint = (left + right) / 2;
            var pos = controlPoint + (attachPoint - controlPoint) * k;
            var size = new Vector2D(2*r, 2*r);
            var newPos = pos - size/2;
            this.DrawEllipse(context, newPos, size);
        }
    }
}
