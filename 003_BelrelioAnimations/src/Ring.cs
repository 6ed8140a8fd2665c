/*
 * Draws a ring as two ellipses in an even-odd group: the outer fills the box, and the inner,
 * centred with half-axes Size/2 scaled by EffectiveInnerRadius, becomes a hole.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.ComponentModel;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Ring")]
    public class Ring : RectangleSmartShape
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
                return MathUtilities.Clamp(innerRadius, 0.01, 1);
            }
        }

        protected override DrawingGeometry CreateGeometryCore(ElementUpdateArgs args)
        {
            DrawingGeometryGroup dgg = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
            dgg.Add(new DrawingEllipseGeometry(this.Location, this.Size));
            Vector2D InnerSize = this.Size / 2 * EffectiveInnerRadius;
            // For Size (100, 60) and 0.5, InnerSize is (25, 15), so the hole spans (25, 15) to
            // (75, 45) before Location.
            dgg.Add(new DrawingEllipseGeometry(this.Location + Size / 2 - InnerSize, 2 * InnerSize));
            return dgg;
        }
    }
}
