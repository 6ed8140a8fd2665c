/*
 * Models a rotated ellipse outline as a connection port. Centre, radii and rotation in degrees are
 * read through delegates on each access, so the port follows its owner. Parameters are angles in
 * radians in the ellipse's unrotated frame: GetParameter turns a point into such an angle,
 * GetPoint maps an angle back onto the outline, and GetFullParameterList spreads angles evenly for
 * sampling.
 */
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    public class EllipsePort : OutlinePort
    {
        private readonly Func<Vector2D> getCenter;
        private readonly Func<Vector2D> getRadius;
        private readonly Func<double> getRotation;

        public EllipsePort(IConnectable owner, string id, Func<Vector2D> getCenter,
                           Func<Vector2D> getRadius, Func<double> getRotation) : base(owner, id)
        {
            this.getCenter = getCenter;
            this.getRadius = getRadius;
            this.getRotation = getRotation;
        }

        public Vector2D Center => getCenter();

        public Vector2D Radius => getRadius();

        public double Rotation => getRotation();

        public LogicalBounds Bounds
        {
            get
            {
                var center = Center - Radius.Rotate(GeometryUtilities.ConvertToRadians(Rotation));
                var size = Radius * 2;

                return new LogicalBounds(center, size, Rotation);
            }
        }

        public override bool HitTest(Vector2D point, double delta)
        {
            // The bounds get a margin of minus delta. If the result's Square is below 1, the point
            // is tested against the rectangle; otherwise it is tested against an ellipse whose
            // radii are half the size.
            var extendedBounds = MarginsHelper.ApplyMargins(Bounds, new Margins(-delta));
            if (extendedBounds.Square < 1)
            {
                return extendedBounds.Contains(point);
            }

            return GeometryUtilities.EllipseContains(extendedBounds.GetCenter(),
                                                     extendedBounds.Size / 2,
                                                     GeometryUtilities.ConvertToRadians(Rotation),
                                                     point);
        }

        public override ConnectionParameter GetParameter(Vector2D point)
        {
            return new EllipsePortParameter((point - Center).Angle - GeometryUtilities.ConvertToRadians(Rotation));
        }

        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            var listSize = Math.Max(desiredListSize, 1);

            for (var i = 0; i < listSize; i++)
            {
                // Angles are 2πi/n for i below n, so 2π, which equals 0, is not repeated; n = 4
                // gives 0, π/2, π and 3π/2.
                yield return new EllipsePortParameter(2 * Math.PI * i / desiredListSize);
            }
        }

        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            var ep = parameter as EllipsePortParameter;
            if (ep == null)
            {
                throw new ArgumentException("parameter");
            }

            // A zero radius would make the polar formula divide by zero, so a degenerate ellipse
            // collapses to its centre.
            if (Math.Abs(Radius.X) < 1e-9 || Math.Abs(Radius.Y) < 1e-9)
            {
                return Center;
            }

            var angle = ep.Angle;
            var cos = Math.Cos(angle);
            var sin = Math.Sin(angle);

            var r1 = Radius.X;
            var r2 = Radius.Y;

            // Polar radius of an axis-aligned ellipse at this angle; with radii 2 and 1, angle 0
            // gives 2 and angle π/2 gives 1. The point found at that radius is then rotated and
            // offset by the centre.
            var r = Math.Sqrt(1.0 / (cos * cos / r1 / r1 + sin * sin / r2 / r2));

            var point = Center + new Vector2D(r * Math.Cos(angle), r * Math.Sin(angle))
                        .Rotate(GeometryUtilities.ConvertToRadians(Rotation));
            return point;
        }

        public override double GetDirection(ConnectionParameter parameter)
        {
            return GeometryUtilities.ConvertToDegrees((GetPoint(parameter) - Center).Angle);
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
