/*
 * Models a connection port on a circle's outline, with the center and radius read through
 * delegates on every access so the port follows the owning shape. Positions on the circle are
 * CirclePortParameter angles in radians. GetParameter turns a point into an angle, GetPoint turns
 * the angle back into a point, and GetDirection reports the same angle in degrees.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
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

        public Vector2D Center
        {
            get { return getCenter(); }
        }

        public double Radius
        {
            get { return getRadius(); }
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext hitTestContext)
        {
            // A hit is a point within tolerance of the ring itself, not of the disc: with radius
            // 10 and tolerance 2, a point 11 from the center hits and one 5 away does not.
            return Math.Abs((point - Center).Length - Radius) <= tolerance;
        }

        public override ConnectionParameter GetParameter(Vector2D point)
        {
            return new CirclePortParameter { Angle = (point - Center).Angle }.Seal();
        }

        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            // A request of zero or less still yields one angle, 0; a size of 4 yields 0, π/2, π
            // and 3π/2.
            int listSize = Math.Max(desiredListSize, 1);
            for (int i = 0; i < listSize; i++)
                yield return new CirclePortParameter(2 * Math.PI * i / listSize);
        }

        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            var circleParameter = parameter as CirclePortParameter;
            if (circleParameter == null)
                throw new ArgumentException("parameter");

            return Center + Vector2D.FromPolar(Radius, circleParameter.Angle);
        }

        public override double GetDirection(ConnectionParameter parameter)
        {
            var circleParameter = parameter as CirclePortParameter;
            if (!(parameter is CirclePortParameter))
                throw new ArgumentException("parameter");

            return circleParameter.Angle.ConvertToDegrees();
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
