/*
 * Maps a Cycle to and from axis-aligned logical bounds. It reports Bounds with zero rotation, and
 * when bounds are set or transformed it keeps the circle inscribed by taking half the smaller
 * side.
 */
using System;
using System.Linq;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Transformer(typeof(Cycle))]
    public class CycleTransformer:Transformer<Cycle>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Element.Bounds.Location,Element.Bounds.Size,0);
        }
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            Element.Center = newLogicalBounds.GetCenter();
            // For example, a 120x80 box gives radius 40 at the box center.
            Element.Radius = Math.Min(newLogicalBounds.Size.X, newLogicalBounds.Size.Y) / 2.0;
        }
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            Element.Center = transform.Apply(Element.Center);
            double radius = Element.Radius;
            // The circle's bounding square is transformed and half its smaller side is kept.
            // Scaling a radius-10 circle by 2 horizontally and 1 vertically gives 40x20, so the
            // radius stays 10.
            LogicalBounds eb = new LogicalBounds(Element.Center - new Vector2D(radius, radius),
                                                new Vector2D(2 * radius, 2 * radius), 0);
            eb = eb.ApplyAffineTransform(transform);
            Element.Radius = Math.Min(eb.Size.X, eb.Size.Y)/2.0;
        }
    }
}
