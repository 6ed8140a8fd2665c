/*
 * A whole-figure port that treats its bounds as an ellipse for hit testing, so a point anywhere
 * inside the figure's ellipse counts as a hit.
 */
using System;

namespace Belrelio.Drawing.Connections
{
    public class EllipseFigurePort : FigurePort
    {
        public EllipseFigurePort(IConnectable owner, string id, Func<LogicalBounds> getBounds, Func<Margins> getMargins = null)
            : base(owner, id, getBounds, getMargins)
        {
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext hitTestContext)
        {
            // The figure's margins and a margin of minus tolerance are combined and applied to the
            // bounds. A result with area below 1 falls back to a plain Contains check.
            var bounds = (Margins + new Margins(-tolerance)).ApplyMargins(Bounds);
            if (bounds.Square < 1)
                return bounds.Contains(point);

            return GeometryUtilities.EllipseContains(bounds.GetCenter(), bounds.Size / 2, bounds.Rotation.ConvertToRadians(), point);
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }

    }
}
