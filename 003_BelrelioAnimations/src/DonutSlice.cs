/*
 * Draws an annular sector: ArcBase's arc on the outer ellipse joined to a matching arc on an inner
 * ellipse shrunk by EffectiveInnerRadius, as one closed path placed at Location.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.ComponentModel;

namespace Belrelio.Animations
{
    [StoredClass("Animations.DonutSlice")]
    public class DonutSlice : ArcBase
    {
        private double innerRadius = 0.5;

        [StoredProperty]
        [DefaultValue(0.5)]
        public double InnerRadius
        {
            get
            {
                return innerRadius;
            }
            set
            {
                SetGeometryProperty(ref innerRadius, value, "InnerRadius");
            }
        }

        public double EffectiveInnerRadius
        {
            get
            {
                // Clamped to [0.01, 1], so the inner ellipse neither collapses to a point nor
                // grows past the outer one; the stored value is left as assigned.
                return MathUtilities.Clamp(innerRadius, 0.01, 1);
            }
        }

        protected override DrawingGeometry CreateGeometryCore(double startAngle, double endAngle, Vector2D startPoint, Vector2D endPoint, bool isLargerArc)
        {
            // Same angles on an ellipse with half-axes Size/2 scaled by the radius; for Size (200,
            // 100) and 0.5 these are 50 and 25.
            Vector2D isp = Size / 2 + new Vector2D(Math.Cos(GeometryUtilities.ConvertToRadians(startAngle)), Math.Sin(GeometryUtilities.ConvertToRadians(startAngle))).MultiplyComponents(Size / 2 * EffectiveInnerRadius);
            Vector2D iep = Size / 2 + new Vector2D(Math.Cos(GeometryUtilities.ConvertToRadians(endAngle)), Math.Sin(GeometryUtilities.ConvertToRadians(endAngle))).MultiplyComponents(Size / 2 * EffectiveInnerRadius);

            DrawingGeometryGroup dgg = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);

            // Outer arc clockwise from start to end, line inward, inner arc counterclockwise back
            // to the inner start, line out; both arcs share isLargerArc because they span the same
            // angles.
            DrawingPathGeometry pg = new DrawingPathGeometry
            {
                IsClosed = true,
                IsFilled = true,
                StartPoint = startPoint + Location,
                Segments =
                {
                    new DrawingArcSegment {Size=Size/2,IsLargeArc=isLargerArc,SweepDirection=DrawingSweepDirection.Clockwise,RotationAngle = 0, EndPoint = endPoint+Location },
                    new DrawingLineSegment(iep + Location),
                    new DrawingArcSegment {Size=Size/2*EffectiveInnerRadius,IsLargeArc=isLargerArc,SweepDirection=DrawingSweepDirection.Counterclockwise,RotationAngle = 0, EndPoint =isp+Location },
                    new DrawingLineSegment(startPoint + Location)
                }
            };
            dgg.Add(pg);
            return dgg;
        }
    }
}
