/*
 * Rectangular figure port: a point hits when it lies inside the bounds after the port's margins
 * plus a margin of delta are applied.
 */
using System;

namespace Belrelio.Drawing.Connections
{
    public class RectangleFigurePort : FigurePort
    {
        public RectangleFigurePort(IConnectable owner, string id, Func<LogicalBounds> getBounds,
            Func<Margins> getMargins = null)
            : base(owner, id, getBounds, getMargins)
        {
        }

        public override bool HitTest(Vector2D point, double delta)
        {
            var bounds = Bounds;
            var margins = Margins;

            var modifiedBounds = MarginsHelper.ApplyMargins(bounds, margins + new Margins(delta));
            return modifiedBounds.Contains(point);
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
