/*
 * Moves, rotates and transforms a Connection while leaving any end attached to a port's connector
 * where it is. Each operation looks up the start and end connectors and transforms only the free
 * ends. Move also translates the custom route points. Rotate turns them only for route types other
 * than the two straight kinds. ApplyAffineTransform changes only the ends.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(Connection))]
    /// <summary>
    /// Трансформер соединения
    /// </summary>
    public class ConnectionTransformer : LineElementTransformer<Connection>
    {
        /// <inheritdoc />
		public override LogicalBounds GetLogicalBounds()
        {
            // Logical bounds copy the bounding box directly: a box at (10,20) with size 30×40
            // gives bounds with location (10,20) and size (30,40).
            var rect = Element.GetBoundingBox();
            return new LogicalBounds(rect.Location, rect.Size);
        }

        /// <inheritdoc />
        public override void Move(Vector2D delta)
        {
            var transform = AffineTransform.CreateTranslateTransform(delta);

            var startConnector = ConnectionHelper.GetConnector(Element.StartPort);
            var endConnector = ConnectionHelper.GetConnector(Element.EndPort);
            // Если начальная точка присоединена к объекту, то соединение ее не двигает
            if (startConnector == null)
                Element.StartPoint = transform.Apply(Element.StartPoint);
            // Each end is checked on its own, so with only the start attached, a move shifts just
            // the end point and the line stretches.
            if (endConnector == null)
                Element.EndPoint = transform.Apply(Element.EndPoint);

            // Route points are translated even when both ends are attached: moving by (5,0) keeps
            // both ends fixed but shifts every bend point by (5,0).
            if (Element.CustomRoute.Points.Count > 0)
            {
                // затем трансформируем все опорные точки
                var newRoute = new CustomRoute();
                foreach (var point in Element.CustomRoute.Points)
                    newRoute.Points.Add(new CustomRoutePoint
                    {
                        Orientation = point.Orientation,
                        Point = transform.Apply(point.Point)
                    });

                // The whole route is replaced with a newly built CustomRoute rather than edited in
                // place. Every point keeps its orientation, and only its position changes.
                Element.CustomRoute = newRoute;
            }

        }

        /// <inheritdoc/>
        public override void Rotate(Vector2D pivot, double angle)
        {
            var transform = AffineTransform.CreateRotateTransform(pivot, angle);

            var startConnector = ConnectionHelper.GetConnector(Element.StartPort);
            var endConnector = ConnectionHelper.GetConnector(Element.EndPort);
            // Если начальная точка присоединена к объекту, то соединение ее не двигает
            if (startConnector == null)
                Element.StartPoint = transform.Apply(Element.StartPoint);
            if (endConnector == null)
                Element.EndPoint = transform.Apply(Element.EndPoint);

            // Route points are not rotated for the StraightLine and Straight route types, but the
            // free ends still are.
            if (Element.CustomRoute.Points.Count > 0 && Element.RouteType != ConnectionRouteType.StraightLine &&
                Element.RouteType != ConnectionRouteType.Straight)
            {
                // затем трансформируем все опорные точки
                var newRoute = new CustomRoute();
                foreach (var point in Element.CustomRoute.Points)
                    newRoute.Points.Add(new CustomRoutePoint
                    {
                        Orientation = point.Orientation,
                        Point = transform.Apply(point.Point)
                    });

                Element.CustomRoute = newRoute;
            }
        }

        /// <inheritdoc/>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            var startConnector = ConnectionHelper.GetConnector(Element.StartPort);
            var endConnector = ConnectionHelper.GetConnector(Element.EndPort);
            // Если начальная точка присоединена к объекту, то соединение ее не двигает
            if (startConnector == null)
                Element.StartPoint = transform.Apply(Element.StartPoint);
            // Unlike Move and Rotate, this method never transforms custom route points.
            if (endConnector == null)
                Element.EndPoint = transform.Apply(Element.EndPoint);
        }
    }

}
