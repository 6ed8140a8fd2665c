/*
 * Moves, rotates and applies affine transforms to a connection. An endpoint whose port resolves to
 * a connector is left alone; only free endpoints are transformed. Move and Rotate also transform
 * the custom route points. They build a new CustomRoute, keeping each point's Orientation, and
 * assign it back rather than editing the existing route in place. ApplyAffineTransform changes
 * only the free endpoints.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(Connection))]
    public class ConnectionTransformer : LineElementTransformer<Connection>
    {
        public override void Move(Vector2D delta)
        {
            var transform = AffineTransform.CreateTranslateTransform(delta);

            Connector startConnector = ConnectionHelper.GetConnector(this.Element.StartPort);
            Connector endConnector = ConnectionHelper.GetConnector(this.Element.EndPort);

            if (startConnector == null)
            {
                this.Element.StartPoint = transform.Apply(this.Element.StartPoint);
            }

            if (endConnector == null)
            {
                this.Element.EndPoint = transform.Apply(this.Element.EndPoint);
            }

            // With no custom route points, only the endpoints move.
            if (this.Element.CustomRoute.Points.Count > 0)
            {
                var newRoute = new CustomRoute();
                foreach (var item in this.Element.CustomRoute.Points)
                {
                    // Only the position is translated; Orientation is copied unchanged.
                    newRoute.Points.Add(new CustomRoutePoint() { Orientation = item.Orientation, Point = transform.Apply(item.Point) });
                }
                this.Element.CustomRoute = newRoute;
            }
        }

        public override void Rotate(Vector2D pivot, double angle)
        {
            var transform = AffineTransform.CreateRotateTransform(pivot, angle);
            Connector startConnector = ConnectionHelper.GetConnector(this.Element.StartPort);
            Connector endConnector = ConnectionHelper.GetConnector(this.Element.EndPort);

            if (startConnector == null)
            {
                this.Element.StartPoint = transform.Apply(this.Element.StartPoint);
            }

            if (endConnector == null)
            {
                this.Element.EndPoint = transform.Apply(this.Element.EndPoint);
            }

            // For the StrictlyOrthogonal and OrthogonalAutoEndArrows route types, the custom route
            // is left unrotated even when it has points.
            if (this.Element.CustomRoute.Points.Count > 0 && this.Element.RouteType != ConnectionRouteType.StrictlyOrthogonal && this.Element.RouteType != ConnectionRouteType.OrthogonalAutoEndArrows)
            {
                var newRoute = new CustomRoute();
                foreach (var item in this.Element.CustomRoute.Points)
                {
                    newRoute.Points.Add(new CustomRoutePoint() { Orientation = item.Orientation, Point = transform.Apply(item.Point) });
                }
                this.Element.CustomRoute = newRoute;
            }
        }

        /// <summary>
        /// Unlike Move and Rotate, this leaves the custom route points untouched.
        /// </summary>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            Connector startConnector = ConnectionHelper.GetConnector(this.Element.StartPort);
            Connector endConnector = ConnectionHelper.GetConnector(this.Element.EndPort);

            if (startConnector == null)
            {
                this.Element.StartPoint = transform.Apply(this.Element.StartPoint);
            }

            if (endConnector == null)
            {
                this.Element.EndPoint = transform.Apply(this.Element.EndPoint);
            }
        }
    }
}
