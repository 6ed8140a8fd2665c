/*
 * Maps bounds changes and affine transforms onto an activation bar, which is moved through its
 * center and height. SetLogicalBounds turns a bounds change into a transform for
 * ApplyAffineTransform, which moves the bar's top and bottom midpoints and, if its center port
 * hangs on a line port, reattaches it there.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Transformer for UmlActivation.
    /// </summary>
    [Drawing.Transformer(typeof(UmlActivation))]
    public class UmlActivationTransformer : Drawing.Transformer<UmlActivation>
    {
        /// <summary>
        /// Gets the logical bounds.
        /// </summary>
        public override LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Element.Location, Element.Size, 0);
        }

        /// <summary>
        /// Sets the logical bounds.
        /// </summary>
        /// <param name="newLogicalBounds">The new logical bounds.</param>
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            var oldBounds = GetLogicalBounds();
            // A bar with near-zero area cannot yield a transform from its old bounds, so the new
            // center and height are copied directly and width is left as is.
            if (oldBounds.Square < 1E-09)
            {
                Element.Center = newLogicalBounds.GetCenter();
                Element.Height = newLogicalBounds.Size.Y;
            }
            else
                ApplyAffineTransform(LogicalBounds.BuildAffineTransform(oldBounds, newLogicalBounds));
        }

        /// <summary>
        /// Applies the affine transform.
        /// </summary>
        /// <param name="transform">The transform.</param>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // Only the vertical end points are transformed, so the result updates height and
            // center but never width.
            Vector2D p1 = Element.Center + new Vector2D(0, -Element.Height / 2);
            Vector2D p2 = Element.Center + new Vector2D(0, Element.Height / 2);
            p1 = transform.Apply(p1);
            p2 = transform.Apply(p2);

            Element.Height = (p1 - p2).Length;
            Vector2D pos = (p1 + p2) / 2;
            Element.Center = pos;

            // When attached to a line port, the connection is rebuilt with the portion the line
            // reports for the new center.
            Connector connector = ConnectionHelper.GetConnector(Element.CenterPort);
            if (connector != null)
            {
                var lp = connector.MasterPort as LinePort;
                if (lp != null)
                {
                    LinePortParameter dm = lp.GetParameter(pos) as LinePortParameter;
                    double portion = dm.Portion;
                    dm = new LinePortParameter
                             {
                                 Portion = portion
                             };
                    ConnectionHelper.Disconnect(connector);
                    ConnectionHelper.Connect(new ConnectionPoint(lp, dm),
                        new ConnectionPoint(Element.CenterPort, null));
                }
            }
        }
    }
}
