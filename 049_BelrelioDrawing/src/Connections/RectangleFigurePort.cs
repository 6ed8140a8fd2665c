/*
 * A whole-figure port whose hit area is its rectangular bounds, adjusted by the figure's margins
 * plus a margin of tolerance and then tested with Contains.
 */
using System;

namespace Belrelio.Drawing.Connections
{
    public class RectangleFigurePort : FigurePort
    {
        public RectangleFigurePort(IConnectable owner, string id, Func<LogicalBounds> getBounds, Func<Margins> getMargins = null)
            : base(owner, id, getBounds, getMargins)
        {
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext hitTestContext)
        {
            return (Margins + new Margins(tolerance)).ApplyMargins(Bounds).Contains(point);
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
