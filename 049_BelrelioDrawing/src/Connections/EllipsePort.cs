/*
 * Models a port on an ellipse outline with a center, a radius vector of the two semi-axes and a
 * rotation in degrees, all read through delegates on each access. Parameters are angles in radians
 * in the ellipse's own unrotated frame. GetParameter removes the rotation, and GetPoint puts it
 * back after finding the outline point.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public class EllipsePort : OutlinePort
    {
        private readonly Func<Vector2D> getCenter;
        private readonly Func<Vector2D> getRadius;
        private readonly Func<double> getRotation;

        public EllipsePort(IConnectable owner, string id, Func<Vector2D> getCenter, Func<Vector2D> getRadius, Func<double> getRotation)
            : base(owner, id)
        {
            this.getCenter = getCenter;
            this.getRadius = getRadius;
            this.getRotation = getRotation;
        }

        public Vector2D Center
        {
            get { return getCenter(); }
        }

        public Vector2D Radius
        {
            get { return getRadius(); }
        }

        public double Rotation
        {
            get { return getRotation(); }
        }

        public LogicalBounds Bounds
        {
            get
            {
                // The rotated radius vector is taken off the center to get the position given to
                // LogicalBounds, and the full axes become the size. For example, center (10,10),
                // radius (4,2) and rotation 0 give position (6,8) and size (8,4).
                var physicalCenter = Center - Radius.Rotate(Rotation.ConvertToRadians());
                var size = Radius * 2;
                return new LogicalBounds(physicalCenter, size, Rotation);
            }
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext hitTestContext)
        {
            var bounds = new Margins(-tolerance).ApplyMargins(Bounds);
            // Any point inside the tolerance-adjusted ellipse counts as a hit, not only points
            // near its outline. Bounds with area below 1 use a plain Contains check.
            if (bounds.Square < 1)
                return bounds.Contains(point);

            return GeometryUtilities.EllipseContains(bounds.GetCenter(), bounds.Size / 2, Rotation.ConvertToRadians(), point);
        }

        public override ConnectionParameter GetParameter(Vector2D point)
        {
            return new EllipsePortParameter((point - Center).Angle - Rotation.ConvertToRadians());
        }

        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            int listSize = Math.Max(desiredListSize, 1);
            for (int i = 0; i < listSize; i++)
                yield return new EllipsePortParameter(2 * Math.PI * i / listSize);
        }

        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            var ellipseParameter = parameter as EllipsePortParameter;
            if (ellipseParameter == null)
                throw new ArgumentException("parameter");
            // A zero semi-axis would divide by zero below, so the outline collapses to the center.
            if (Math.Abs(Radius.X) < 1e-9 || Math.Abs(Radius.Y) < 1e-9)
                return Center;
            var angle = ellipseParameter.Angle;
            var cosPhi = Math.Cos(angle);
            var sinPhi = Math.Sin(angle);
            // This is the polar radius of an axis-aligned ellipse: with radius (4,2), angle 0
            // gives 4 and angle π/2 gives 2.
            var ellDist = Math.Sqrt(1d / (cosPhi * cosPhi / Radius.X / Radius.X + sinPhi * sinPhi / Radius.Y / Radius.Y));
            return Center + new Vector2D(ellDist * Math.Cos(angle), ellDist * Math.Sin(angle)).Rotate(Rotation.ConvertToRadians());
        }

        public override double GetDirection(ConnectionParameter parameter)
        {
            // Gives the radial direction from the center in degrees, not the outline's normal.
            return (GetPoint(parameter) - Center).Angle.ConvertToDegrees();
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
