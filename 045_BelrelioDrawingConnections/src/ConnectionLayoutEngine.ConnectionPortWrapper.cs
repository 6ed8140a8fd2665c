/*
 * Snapshots a port as a routing end: the port object, its point and its direction angle in
 * degrees, read once at construction. The source can be a connector's master port, a point port, a
 * plain port, or a connection point returned by the port strategy. A plain port that is not a
 * point port gets angle 0 and the centre of its owner's bounding box, or Vector2D.Empty without an
 * owner. Owner is null whenever Port is.
 */
namespace Belrelio.Drawing.Connections
{
  public partial class ConnectionLayoutEngine
  {
    public class ConnectionPortWrapper
    {
      public ConnectionPortWrapper()
      {
      }

      public ConnectionPortWrapper(Connector connector)
      {
        Port = connector.MasterPort;
        DirectionAngle = connector.GetMasterDirection();
        Point = connector.GetMasterPoint();
      }

      public ConnectionPortWrapper(PointPort pointPort)
      {
        Port = pointPort;
        DirectionAngle = pointPort.DirectionAngle;
        Point = pointPort.Point;
      }

      public ConnectionPortWrapper(ConnectionPort port)
      {
        if (port is PointPort pointPort)
        {
          this.Port = pointPort;
          DirectionAngle = pointPort.DirectionAngle;
          Point = pointPort.Point;
        }
        else
        {
          Port = port;
          DirectionAngle = 0;
          Point = port.Owner != null
            ? port.Owner.GetBoundingBox().Center
            : Vector2D.Empty;
        }
      }

      public ConnectionPortWrapper(ConnectionPoint connectionPoint)
      {
        Port = connectionPoint.Port;
        Point = connectionPoint.GetPoint();
        DirectionAngle = connectionPoint.GetDirection();
      }

      public ConnectionPort Port { get; set; }
      public double DirectionAngle { get; set; }
      public Vector2D Point { get; set; }
      public IConnectable Owner => Port != null ? Port.Owner : default;
      public bool IsCustomRoutePort { get; set; }
    }
  }
}
