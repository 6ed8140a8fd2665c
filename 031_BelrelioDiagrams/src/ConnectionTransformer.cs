/*
 * Moves, rotates and transforms a Connection while leaving ends that are attached to connectors
 * alone. Only an end whose port has no connector is changed. Move also shifts the custom route
 * points. Rotate turns them only for route types other than Straight and Curved.
 * ApplyAffineTransform changes only the free ends. Logical bounds are the bounding box with zero
 * rotation.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(Connection))]
    public class ConnectionTransformer : LineElementTransformer<Connection>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            Rectangle2D rect = Element.GetBoundingBox();
            return new LogicalBounds(rect.Location, rect.Size, 0);
        }

        public override void Move(Vector2D delta)
        {
            // One translation is applied to every free end and every route point.
            AffineTransform transform = AffineTransform.CreateTranslateTransform(delta);

            var startConnector = Element.StartPort.GetConnector();
            var endConnector = Element.EndPort.GetConnector();

            // An end attached to a connector is not moved here.
            if (startConnector==null)
                Element.StartPoint = transform.Apply(Element.StartPoint);
            if (endConnector == null)
                Element.EndPoint = transform.Apply(Element.EndPoint);

            if (Element.CustomRoute.Points.Count > 0)
            {
                // A new route is built and assigned whole. Each point keeps its Orientation and
                // only its position is changed.
                CustomRoute route = new();
                foreach (var p in Element.CustomRoute.Points)
                    route.Points.Add(new CustomRoutePoint() { Orientation = p.Orientation, Point = transform.Apply(p.Point) });
                Element.CustomRoute = route;
            }
        }
        public override void Rotate(Vector2D pivot, double angle)
        {
            AffineTransform transform = AffineTransform.CreateRotateTransform(pivot, angle);

            var startConnector = Element.StartPort.GetConnector();
            var endConnector = Element.EndPort.GetConnector();

            if (startConnector == null)
                Element.StartPoint = transform.Apply(Element.StartPoint);
            if (endConnector == null)
                Element.EndPoint = transform.Apply(Element.EndPoint);

            // For Straight and Curved routes the custom points are left unrotated, while free ends
            // still rotate.
            if (Element.CustomRoute.Points.Count > 0
                && Element.RouteType != ConnectionRouteType.Straight
                && Element.RouteType != ConnectionRouteType.Curved)
            {
                CustomRoute route = new();
                foreach (var p in Element.CustomRoute.Points)
                    route.Points.Add(new CustomRoutePoint() { Orientation = p.Orientation, Point = transform.Apply(p.Point) });
                Element.CustomRoute = route;
            }
        }
        /// <summary>
        /// Unlike Move and Rotate, this does not touch the custom route points.
        /// </summary>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            var startConnector = Element.StartPort.GetConnector();
            var endConnector = Element.EndPort.GetConnector();

            if (startConnector == null)
                Element.StartPoint = transform.Apply(Element.StartPoint);
            if (endConnector == null)
                Element.EndPoint = transform.Apply(Element.EndPoint);
        }
    }
}
