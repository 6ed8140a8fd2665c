using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.VennCyclePart")]
    public class VennCyclePart : CyclePartBase
    {
        /// <summary>
        /// Null when the part is not inside a VennCycle, and then the geometry members below throw.
        /// </summary>
        public VennCycle Parent
        {
            get { return base.Parent as VennCycle; }
        }

        protected virtual Vector2D EllipseCenter
        {
            get
            {
                // Spreads parts clockwise from StartAngle over the full circle minus
                // ClearanceAngle. Max(1, Count - 1) avoids dividing by zero for a single part,
                // which sits at StartAngle.
                double angle = -(2 * System.Math.PI - Parent.ClearanceAngle) / System.Math.Max(1, Count - 1) * Index + Parent.StartAngle;
                double radius = Radius;
                return Center + new Vector2D(radius * System.Math.Cos(angle), radius * System.Math.Sin(angle));
            }
        }

        protected virtual Vector2D PartRadius
        {
            get { return Parent.Radius * Parent.Intersection; }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            Vector2D r = PartRadius;
            // EllipseCenter - r gives the top-left corner and r * 2 the diameter, so Bounds and
            // the drawing must stay in step.
            this.DrawEllipse(context, EllipseCenter - r, r * 2);
            context.DrawText(Text, this.Bounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground);
        }

        /// <summary>
        /// Follows the ellipse rather than Size, so text and hit-testing use the moved circle.
        /// </summary>
        public override Rectangle2D Bounds
        {
            get
            {
                Vector2D center = EllipseCenter;
                Vector2D r = PartRadius;
                return new Rectangle2D(center - r, 2 * r);
            }
        }
    }
}
