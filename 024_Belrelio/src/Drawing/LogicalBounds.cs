/*
 * Models a rectangle given by a corner Location, a Size measured along its own axes, and a
 * Rotation in degrees about Location. A point is found by scaling a relative position by Size,
 * rotating it by Rotation and adding Location; GetRelativePos and ToInternalCoords run this
 * backwards. The corner and midpoint getters apply the same formula with fixed fractions. Building
 * from three corners, from a set of points or through an affine transform recovers Location, Size
 * and Rotation, and GetPositiveLogicalBounds rewrites negative sizes as positive ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public struct LogicalBounds
    {
        /// <summary>
        /// Chaining to this() zero-initializes the struct, which older C# requires before a struct
        /// constructor may set auto-properties.
        /// </summary>
        public LogicalBounds(Vector2D location, Vector2D size, double rotation)
            : this()
        {
            this.Location = location;
            this.Size = size;
            this.Rotation = rotation;
        }

        public LogicalBounds(Vector2D location, Vector2D size)
            : this(location, size, 0)
        {
        }

        public Vector2D Location { get; set; }
        public Vector2D Size { get; set; }
        /// <summary>
        /// rotation in degrees
        /// </summary>
        public double Rotation { get; set; }

        /// <summary>
        /// Returns the area of the shape.
        /// </summary>
        public double Square
        {
            get
            {
                // Abs keeps the area positive when a negative Size component mirrors the
                // rectangle.
                return System.Math.Abs(this.Size.X * this.Size.Y);
            }
        }

        /// <summary>
        /// Scales relativePos by Size, rotates the result by Rotation and adds Location; for
        /// example, Location (10,10), Size (100,50), Rotation 90 and relativePos (1,0) give x=100,
        /// y=0, cos≈0, sin=1, so the result is (10,110).
        /// </summary>
        public Vector2D GetPoint(Vector2D relativePos)
        {
            var x = this.Size.X * relativePos.X;
            var y = this.Size.Y * relativePos.Y;
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X + x * cos - y * sin,
                    Location.Y + x * sin + y * cos);
        }

        /// <summary>
        /// The point at relativePos moved by offset; offset is in absolute units along the rotated
        /// sides, so (0, 0) with (20, 20) is 20 units in from Location on both sides.
        /// </summary>
        public Vector2D GetPoint(Vector2D relativePos, Vector2D offset)
        {
            return ToExternalCoords(Size.MultiplyComponents(relativePos) + offset);
        }

        public Vector2D GetRelativePos(Vector2D point)
        {
            // Takes the offset from Location, rotates it back by Rotation and divides by Size; a
            // zero Size component yields 0 instead of dividing by zero.
            var relative = (point - Location).Rotate(-GeometryUtilities.ConvertToRadians(Rotation));
            return new Vector2D(
                Size.X == 0 ? 0 : relative.X / Size.X,
                Size.Y == 0 ? 0 : relative.Y / Size.Y);
        }

        /// <summary>
        /// Local coordinates (from Location, unrotated) to the outer ones.
        /// </summary>
        public Vector2D ToExternalCoords(Vector2D point)
        {
            return Location + point.Rotate(GeometryUtilities.ConvertToRadians(Rotation));
        }

        /// <summary>
        /// Undoes ToExternalCoords: subtracts Location, then rotates by the negative angle; unlike
        /// GetRelativePos it does not divide by Size.
        /// </summary>
        public Vector2D ToInternalCoords(Vector2D point)
        {
            return (point - Location).Rotate(-GeometryUtilities.ConvertToRadians(Rotation));
        }
        public Vector2D GetTopLeft()
        {
            return Location;
        }
        /// <summary>
        /// Each corner and midpoint getter is GetPoint written out with a fixed relative position:
        /// top right (1,0), bottom left (0,1), bottom right (1,1), bottom center (0.5,1), top
        /// center (0.5,0), center left (0,0.5), center right (1,0.5), center (0.5,0.5).
        /// </summary>
        public Vector2D GetTopRight()
        {
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X + Size.X * cos,
                    Location.Y + Size.X * sin);
        }
        /// <summary>
        /// The local y axis is (-sin, cos), so at Rotation 0 the bottom side lies at Location.Y +
        /// Size.Y, and the "bottom" corners have the larger Y.
        /// </summary>
        public Vector2D GetBottomLeft()
        {
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X - Size.Y * sin,
                    Location.Y + Size.Y * cos);
        }
        public Vector2D GetBottomRight()
        {
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X + Size.X * cos - Size.Y * sin,
                    Location.Y + Size.X * sin + Size.Y * cos);
        }
        public Vector2D GetBottomCenter()
        {
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X + Size.X * 0.5 * cos - Size.Y * sin,
                    Location.Y + Size.X * 0.5 * sin + Size.Y * cos);
        }
        public Vector2D GetTopCenter()
        {
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X + Size.X * 0.5 * cos,
                    Location.Y + Size.X * 0.5 * sin);
        }
        public Vector2D GetCenterLeft()
        {
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X - Size.Y * 0.5 * sin,
                    Location.Y + Size.Y * 0.5 * cos);
        }
        public Vector2D GetCenterRight()
        {
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X + Size.X * cos - Size.Y * 0.5 * sin,
                    Location.Y + Size.X * sin + Size.Y * 0.5 * cos);
        }
        public Vector2D GetCenter()
        {
            var angle = Rotation * System.Math.PI / 180.0;
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            return new Vector2D(
                    Location.X + Size.X * 0.5 * cos - Size.Y * 0.5 * sin,
                    Location.Y + Size.X * 0.5 * sin + Size.Y * 0.5 * cos);
        }

        /// <summary>
        /// Returns the same area with no negative Size component: a negative side moves Location to
        /// that side's far end and takes the side's absolute value, and Rotation is left unchanged.
        /// </summary>
        public LogicalBounds GetPositiveLogicalBounds()
        {
            var newLocation = this.Location;
            var newSize = this.Size;
            var rotation = this.Rotation;
            if (newSize.X < 0)
            {
                // At Rotation 0, Location (10,0) and Size (-4,3) give Location (6,0) and Size
                // (4,3).
                newLocation = newLocation +
                    Vector2D.FromPolar(newSize.X, GeometryUtilities.ConvertToRadians(rotation));
                newSize.X = System.Math.Abs(newSize.X);
            }
            if (newSize.Y < 0)
            {
                // The y side runs along the rotation angle plus a quarter turn, matching the local
                // y axis used by the corner getters.
                newLocation = newLocation +
                    Vector2D.FromPolar(newSize.Y, GeometryUtilities.ConvertToRadians(rotation) + System.Math.PI / 2);
                newSize.Y = System.Math.Abs(newSize.Y);
            }

            return new LogicalBounds(newLocation, newSize, rotation);
        }

        /// <summary>
        /// Returns the axis-aligned box around all four corners; for Location (10,10), Size
        /// (100,50) and Rotation 90, the corners span x -40..10 and y 10..110, giving (-40, 10, 50,
        /// 100).
        /// </summary>
        public Rectangle2D GetBoundingBox()
        {
            var topLeft = GetTopLeft();
            var bottomLeft = GetBottomLeft();
            var bottomRight = GetBottomRight();
            var topRight = GetTopRight();
            var minX = System.Math.Min(System.Math.Min(topLeft.X, bottomLeft.X), System.Math.Min(bottomRight.X, topRight.X));
            var maxX = System.Math.Max(System.Math.Max(topLeft.X, bottomLeft.X), System.Math.Max(bottomRight.X, topRight.X));
            var minY = System.Math.Min(System.Math.Min(topLeft.Y, bottomLeft.Y), System.Math.Min(bottomRight.Y, topRight.Y));
            var maxY = System.Math.Max(System.Math.Max(topLeft.Y, bottomLeft.Y), System.Math.Max(bottomRight.Y, topRight.Y));
            return new Rectangle2D(minX, minY, maxX - minX, maxY - minY);
        }

        public static AffineTransform BuildAffineTransform(LogicalBounds boundsFrom, LogicalBounds boundsTo)
        {
            // The three corners are paired by position, top-left, bottom-left, bottom-right, so
            // the order must match on both sides.
            return AffineTransform.CreateByPoints(boundsFrom.GetTopLeft(), boundsFrom.GetBottomLeft(), boundsFrom.GetBottomRight(),
                boundsTo.GetTopLeft(), boundsTo.GetBottomLeft(), boundsTo.GetBottomRight());
        }

        /// <summary>
        /// Maps the top-left, bottom-left and bottom-right corners through transform and rebuilds
        /// the bounds from them.
        /// </summary>
        public LogicalBounds ApplyAffineTransform(AffineTransform transform)
        {
            int disconnectedVector = 0;
            var topLeft = GetTopLeft();
            var bottomLeft = GetBottomLeft();
            var bottomRight = GetBottomRight();
            var newTopLeft = transform.Apply(topLeft);
            var newBottomLeft = transform.Apply(bottomLeft);
            var newBottomRight = transform.Apply(bottomRight);
            // When the bottom and left edges both stay parallel to their originals, the transform
            // kept the orientation, so the original Rotation is reused instead of being recomputed
            // from the points.
            if (GeometryUtilities.IsParallelLine(bottomLeft, bottomRight, newBottomLeft, newBottomRight) &&
                GeometryUtilities.IsParallelLine(topLeft, bottomLeft, newTopLeft, newBottomLeft))
            {
                disconnectedVector = 1;
            }

            switch (disconnectedVector)
            {
                case 0:
                    return BuildLogicalBoundsByPoints(newTopLeft, newBottomLeft, newBottomRight);
                case 1:
                default:
                    {
                        // Side lengths come from the transformed edges, so Size here is never
                        // negative, and Location is placed so that GetCenter of the result equals
                        // the transformed center.
                        Vector2D center = transform.Apply(GetCenter());
                        var newSize = newBottomRight - newBottomLeft;
                        double newSizeX = newSize.Length;
                        double newSizeY = (newTopLeft - newBottomLeft).Length;
                        Vector2D size = new Vector2D(newSizeX, newSizeY);
                        // Subtracting half the size, rotated, from the center gives the Location
                        // corner, which reverses the formula in GetCenter.
                        Vector2D bottomLeft2 = center - (size / 2).Rotate(GeometryUtilities.ConvertToRadians(Rotation));
                        return new LogicalBounds(bottomLeft2, size, Rotation);
                    }
            }
        }
        /// <summary>
        /// Builds the new LogicalBounds by three points
        /// </summary>
        public static LogicalBounds BuildLogicalBoundsByPoints(Vector2D topLeft, Vector2D bottomLeft, Vector2D bottomRight)
        {
            // Collinear points cannot span an area, so the result is a zero-height strip from
            // topLeft toward bottomRight, rotated to that direction.
            if (GeometryUtilities.PointsOnSameLine(topLeft, bottomLeft, bottomRight))
            {
                var newSizeTemp = bottomRight - topLeft;
                return new LogicalBounds(topLeft, new Vector2D(newSizeTemp.Length, 0), GeometryUtilities.ConvertToDegrees(newSizeTemp.Angle));
            }
            // The sizeX and sizeY names here do not follow the axes: sizeX is the left edge and
            // sizeY is the bottom edge.
            var sizeX = (topLeft - bottomLeft).Length;
            var sizeY = (bottomRight - bottomLeft).Length;
            var diagonal = (topLeft - bottomRight).Length;

            // The factor that scales the two edges so their squares add up to the diagonal's
            // square; it is 1 when the angle at bottomLeft is already right.
            double scale = System.Math.Sqrt(diagonal * diagonal / (sizeX * sizeX + sizeY * sizeY));
            double scaledSizeX = sizeX * scale;
            double scaledSizeY = sizeY * scale;
            // With the scaled edges, the square root reduces to half the diagonal, the radius of
            // the circle whose diameter is topLeft to bottomRight.
            double newSizeY = System.Math.Sqrt(scaledSizeY * scaledSizeY / 2 - diagonal * diagonal / 4 + scaledSizeX * scaledSizeX / 2);
            Vector2D centerTemp = (topLeft + bottomRight) / 2;
            Vector2D cornerTemp = centerTemp - bottomLeft;
            double correction = cornerTemp.Length - newSizeY;
            // Slides bottomLeft along its line toward the center until it lies on that circle,
            // which makes the angle at the corner a right angle; for (0,0), (0,10), (10,10) the
            // correction is 0 and the corner stays put.
            Vector2D corner = bottomLeft + cornerTemp.GetNormalized() * correction;
            bottomLeft = corner;
            LogicalBounds result = new LogicalBounds();
            result.Rotation = GeometryUtilities.ConvertToDegrees((bottomRight - bottomLeft).Angle);
            result.Location = topLeft;
            double newSizeX = (bottomRight - bottomLeft).Length;
            newSizeY = (bottomLeft - topLeft).Length;
            Vector2D tmpVector1 = bottomRight - bottomLeft;
            Vector2D tmpVector2 = topLeft - bottomLeft;
            // A positive cross product of bottom edge and left edge means the corners are
            // mirrored; negating the width and turning the axis half a turn keeps the x side
            // running from bottomLeft to bottomRight.
            if (tmpVector1.X * tmpVector2.Y - tmpVector1.Y * tmpVector2.X > 0)
            {
                newSizeX = -newSizeX;
                result.Rotation = GeometryUtilities.ConvertToDegrees((bottomRight - bottomLeft).Angle + System.Math.PI);
            }
            result.Size = new Vector2D(newSizeX, newSizeY);
            // Normalizes any negated width; for the mirrored points (0,0), (0,10), (-10,10) this
            // gives Location at about (-10,0) and Size (10,10).
            result = result.GetPositiveLogicalBounds();
            return result;
        }
        /// <summary>
        /// Make LogicalBounds that contains the list of the points. 
        /// </summary>
        /// <param name="points">List of the points</param>
        /// <returns> LogicalBounds</returns>
        public static LogicalBounds BuildLogicalBoundsWithRotation(IEnumerable<Vector2D> points, double rotationRadians)
        {
            // With no points these limits are never replaced, so each Size component becomes
            // negative infinity.
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            double maxX = double.MinValue;
            foreach (var point in points)
            {
                // Each point is rotated by the negative angle about the origin, so the min and max
                // values describe an axis-aligned box in the rotated frame; for example, points
                // (0,0), (10,0), (10,5) at angle 0 give Size (10,5).
                var rotatedPoint = point.Rotate(-rotationRadians);
                minX = System.Math.Min(minX, rotatedPoint.X);
                minY = System.Math.Min(minY, rotatedPoint.Y);
                maxY = System.Math.Max(maxY, rotatedPoint.Y);
                maxX = System.Math.Max(maxX, rotatedPoint.X);
            }
            var sizeX = maxX - minX;
            var sizeY = maxY - minY;

            // The frame's minimum corner is rotated back to give Location, and the radians
            // argument is stored as degrees.
            var location = new Vector2D(minX, minY).Rotate(rotationRadians);
            var size = new Vector2D(sizeX, sizeY);
            return new LogicalBounds(location, size, GeometryUtilities.ConvertToDegrees(rotationRadians));
        }

        public bool Equals(LogicalBounds other, double delta)
        {
            // Rotations are compared as raw degrees, so 0 and 360 differ by 360 and are never
            // equal.
            return Location.Equals(other.Location, delta) &&
                Size.Equals(other.Size, delta) &&
                System.Math.Abs(Rotation - other.Rotation) < delta;
        }

        public bool Contains(Vector2D point)
        {
            // Works in the unrotated local frame; the strict comparisons leave edge points
            // outside, and a negative Size component makes the result false for every point.
            var relative = (point - Location).Rotate(-GeometryUtilities.ConvertToRadians(Rotation));
            return relative.X > 0 && relative.X < Size.X &&
                    relative.Y > 0 && relative.Y < Size.Y;

        }
    }
}
