/*
 * Fixed-position connection port whose point and direction angle are read through delegates on
 * each access; it takes no parameter.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public class PointPort : ConnectionPort
    {
        private readonly Func<Vector2D> getPoint;
        private readonly Func<double> getDirectionAngle;

        public PointPort(IConnectable owner, string id, Func<Vector2D> getPoint, Func<double> getDirectionAngle,
                         Action<Connector> updateAction = null, ConnectionPortType portType = ConnectionPortType.Master) :
            base(owner, id, updateAction, portType)
        {
            this.getPoint = getPoint;
            this.getDirectionAngle = getDirectionAngle;
        }

        public Vector2D Point => getPoint();

        public double DirectionAngle => getDirectionAngle();

        /// <summary>
        /// A hit is any point within distance delta, inclusive.
        /// </summary>
        public override bool HitTest(Vector2D point, double delta)
        {
            return (point - Point).Length <= delta;
        }

        /// <summary>
        /// A single point has nothing to parametrise, so every point maps to null.
        /// </summary>
        public override ConnectionParameter GetParameter(Vector2D point)
        {
            return null;
        }

        /// <summary>
        /// Yields one null parameter, so samplers get a single candidate; GetPoint and GetDirection
        /// ignore the parameter they receive.
        /// </summary>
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
