/*
 * Defines points where connectors attach to a connectable owner. ConnectionPort ties a port to its
 * owner and id and leaves subclasses to convert between points and port parameters, report a
 * direction and accept visitors. An optional callback lets a connector drive the port when it acts
 * as a slave. CirclePort implements all of this for a circle outline whose center and radius are
 * re-read from delegates on each use, so it follows the owner's current geometry.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing.Core;

namespace Belrelio.Drawing.Connections
{
    public abstract class ConnectionPort
    {
        /// <summary>
        /// Optional callback run by UpdateAsSlave; when it is null that call does nothing.
        /// </summary>
        private Action<Connector> updateAction;

        public ConnectionPort(IConnectable owner, string id, Action<Connector> updateAction = null, ConnectionPortType portType = ConnectionPortType.Master)
        {
            this.Owner = owner;
            this.Id = id;
            this.updateAction = updateAction;
            this.PortType = portType;
        }

        public abstract bool HitTest(Vector2D point, double delta);

        public abstract ConnectionParameter GetParameter(Vector2D point);

        public abstract IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize);

        public abstract Vector2D GetPoint(ConnectionParameter parameter);

        public abstract double GetDirection(ConnectionParameter parameter);

        public IConnectable Owner { get; private set; }

        public ConnectionPortType PortType { get; private set; }

        public string Id { get; private set; }

        public void UpdateAsSlave(Connector connector)
        {
            if (this.updateAction != null)
            {
                this.updateAction(connector);
            }
        }

        public abstract void Visit(IPortVisitor visitor);
    }

    public abstract class OutlinePort : ConnectionPort
    {
        /// <summary>
        /// Outline ports are always masters and pass no update callback, so UpdateAsSlave on them
        /// does nothing.
        /// </summary>
        public OutlinePort(IConnectable owner, string id)
            : base(owner, id, portType: ConnectionPortType.Master)
        {
        }
    }

    public class CirclePort : OutlinePort
    {
        private Func<Vector2D> getCenter;

        private Func<double> getRadius;

        public CirclePort(IConnectable owner, string id, Func<Vector2D> getCenter, Func<double> getRadius)
            : base(owner, id)
        {
            this.getCenter = getCenter;
            this.getRadius = getRadius;
        }

        public Vector2D Center => this.getCenter();

        public double Radius => this.getRadius();

        public override bool HitTest(Vector2D point, double delta)
        {
            // True when the point lies within delta of the outline, inside or outside: center
            // (0,0), radius 10, point (12,0) and delta 2 give |12 - 10| = 2, a hit.
            return Math.Abs((point - this.Center).Length - this.Radius) <= delta;
        }

        public override ConnectionParameter GetParameter(Vector2D point)
        {
            CirclePortParameter parameter = new CirclePortParameter()
            {
                Angle = (point - this.Center).Angle
            };
            ImmutableExtensions.Seal<CirclePortParameter>(parameter);
            return parameter;
        }

        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            // A request of zero or less still yields one parameter; angles are evenly spaced from
            // zero, so a size of 4 gives 0, π/2, π and 3π/2.
            int listSize = Math.Max(desiredListSize, 1);
            for (int i = 0; i < listSize; i++)
            {
                yield return new CirclePortParameter(2 * Math.PI * i / listSize);
            }
        }

        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            // Only a CirclePortParameter is accepted; any other parameter type, or null, throws
            // ArgumentException.
            CirclePortParameter p = parameter as CirclePortParameter;
            if (p == null)
            {
                throw new ArgumentException("parameter");
            }

            return this.Center + Vector2D.FromPolar(this.Radius, p.Angle);
        }

        public override double GetDirection(ConnectionParameter parameter)
        {
            CirclePortParameter p = parameter as CirclePortParameter;
            if (p == null)
            {
                throw new ArgumentException("parameter");
            }

            // The direction is the parameter's own angle in degrees, the same angle GetPoint uses
            // for the point's offset from the center.
            return GeometryUtilities.ConvertToDegrees(p.Angle);
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
