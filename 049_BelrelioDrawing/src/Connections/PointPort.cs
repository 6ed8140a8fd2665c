/*
 * Models a port at a single point with its own direction, both re-read through delegates on each
 * access. Unlike the outline and figure ports, it can carry an update action and any port type, so
 * a Connector can update it as a slave endpoint.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public class PointPort : ConnectionPort
    {
        private Func<Vector2D> getPoint;
        private Func<double> getDirectionAngle;

        public PointPort(IConnectable owner, string id, Func<Vector2D> getPoint, Func<double> getDirectionAngle,
                         Action<Connector> updateAction = null, ConnectionPortType portType = ConnectionPortType.Master,
                         bool isCustomPort = false)
            : base(owner, id, updateAction, portType)
        {
            this.getPoint = getPoint;
            this.getDirectionAngle = getDirectionAngle;
            IsCustomPort = isCustomPort;
        }

        public Vector2D Point
        {
            get { return getPoint(); }
        }

        public double DirectionAngle
        {
            get { return getDirectionAngle(); }
        }

        public bool IsCustomPort { get; }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext hitTestContext)
        {
            // A hit is any point within tolerance of the port point, which makes the hit area a
            // circle of that radius.
            return (point - Point).Length <= tolerance;
        }

        public override ConnectionParameter GetParameter(Vector2D point)
        {
            // A single point needs no position value, so parameters are null, and GetPoint and
            // GetDirection ignore theirs.
            return null;
        }

        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            yield return null;
        }

        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            return Point;
        }

        public override double GetDirection(ConnectionParameter parameter)
        {
            return DirectionAngle;
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
