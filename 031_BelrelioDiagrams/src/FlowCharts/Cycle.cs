using System;
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
    [Transformer(typeof(Cycle))]
    public class CycleTransformer : Transformer<Cycle>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            // The rotation is always 0, so bounds here are axis aligned.
            return new LogicalBounds(Element.Bounds.Location,
                                     Element.Bounds.Size,
                                     0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            Element.Center = newLogicalBounds.GetCenter();
            // A circle fits the smaller side, e.g. 200 by 100 gives radius 50.
            Element.Radius = Math.Min(newLogicalBounds.Size.X, newLogicalBounds.Size.Y) / 2;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            Element.Center = transform.Apply(Element.Center);
            double r = Element.Radius;
            // The circle's box is transformed and the smaller side kept, so uneven scaling keeps
            // it circular.
            var bounds = new LogicalBounds(Element.Center - new Vector2D(r, r), new Vector2D(r * 2, r * 2), 0);
            bounds = bounds.ApplyAffineTransform(transform);
            Element.Radius = Math.Min(bounds.Size.X, bounds.Size.Y) / 2;
        }
    }

    [Initializer(typeof(Cycle))]
    public class CycleInitializer : Initializer<Cycle>
    {
        public override void Drop(Cycle element, Vector2D point)
        {
            element.Center = point;
            // The dropped default radius is enlarged sevenfold.
            element.Radius *= 7;
        }
    }
}
