using System;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Transformer for Cycle.
    /// </summary>
    [Drawing.Transformer(typeof(Cycle))]
    public class CycleTransformer : Transformer<Cycle>
    {
        /// <summary>
        /// Gets the logical bounds.
        /// </summary>
        public override LogicalBounds GetLogicalBounds()
        {
            var rect = Element.Bounds;
            // The rotation is always 0, so the bounds are the element's axis-aligned box.
            return new LogicalBounds(rect.Location, Element.Bounds.Size, 0);
        }

        /// <summary>
        /// Sets the logical bounds.
        /// </summary>
        /// <param name="newLogicalBounds">The new logical bounds.</param>
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            Element.Center = newLogicalBounds.GetCenter();
            // A cycle stays round, so it fits the shorter side; bounds of 100 by 60 give radius
            // 30.
            Element.Radius = Math.Min(newLogicalBounds.Size.X, newLogicalBounds.Size.Y) / 2;
        }

        /// <summary>
        /// Applies the affine transform.
        /// </summary>
        /// <param name="transform">The transform.</param>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            Element.Center = transform.Apply(Element.Center);
            var r = Element.Radius;
            // The circle's square box is built around the already moved center so the transform's
            // scaling can be measured from it.
            var lb = new LogicalBounds(Element.Center - new Vector2D(r, r), new Vector2D(2 * r, 2 * r), 0);
            lb = lb.ApplyAffineTransform(transform);
            // A non-uniform scale keeps the smaller side; scaling 2 by 1 on radius 10 gives a 40
            // by 20 box and radius 10.
            Element.Radius = Math.Min(lb.Size.X, lb.Size.Y) / 2;
        }
    }
}
