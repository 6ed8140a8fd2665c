using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a floor plan wall builder.
    /// </summary>
    public class FloorPlanWallBuilder
    {
        /// <summary>
        /// The default thickness of the wall.
        /// </summary>
        public const double DefaultThickness = 20d;

        /// <summary>
        /// Gets or sets the thickness of the wall.
        /// </summary>
        public double Thickness { get; set; }
        /// <summary>
        /// Gets or sets the start point of the wall.
        /// </summary>
        public Vector2D StartPoint { get; set; }
        /// <summary>
        /// Gets or sets the end point of the wall.
        /// </summary>
        public Vector2D EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the start port of the wall.
        /// </summary>
        public ConnectionPort StartPort { get; set; }
        /// <summary>
        /// Gets or sets the end port of the wall.
        /// </summary>
        public ConnectionPort EndPort { get; set; }

        /// <summary>
        /// Gets or sets the connectors collection of the wall.
        /// </summary>
        public ConnectorCollection Connectors { get; set; }
        /// <summary>
        /// Gets or sets the list of wall builders of the wall.
        /// </summary>
        public List<FloorPlanWallBuilder> WallBuilders { get; set; }

        /// <summary>
        /// Gets or sets the wall port of the wall.
        /// </summary>
        public FloorPlanWallPort WallPort { get; set; }

        /// <summary>
        /// Gets the left top point of the wall.
        /// </summary>
        public Vector2D LeftTopPoint
        {
            get => BuildPoint(StartPoint, StartPort, true); 
        }

        /// <summary>
        /// Gets the left bottom point of the wall.
        /// </summary>
        public Vector2D LeftBottomPoint
        {
            get => BuildPoint(StartPoint, StartPort, false);
        }

        /// <summary>
        /// Gets the right top point of the wall.
        /// </summary>
        public Vector2D RightTopPoint
        {
            get => BuildPoint(EndPoint, EndPort, true);
        }

        /// <summary>
        /// Gets the right bottom point of the wall.
        /// </summary>
        public Vector2D RightBottomPoint
        {
            get => BuildPoint(EndPoint, EndPort, false);
        }

        #region Methods
        /// <summary>
        /// Offsets a wall end so that its corner lies on the other wall's far face. It gives null
        /// when the walls are too close to parallel, which lets the caller fall back to a square
        /// corner.
        /// </summary>
        private Vector2D? CalcPoint(Vector2D point, Vector2D dir, Vector2D start, Vector2D end, double thicknessOther)
        {
            // The direction of the other line is flipped to face the same half-plane as dir, so
            // dot is never negative.
            var dir2 = (start - end).GetNormalized();
            if (Vector2D.DotProduct(dir, dir2) < 0d)
                dir2 = -dir2;

            double dot = Vector2D.DotProduct(dir, dir2);
            // Below 0.15 (about 81 degrees from dir), dividing by dot would push the corner too
            // far. The negated test also rejects NaN from a zero-length line.
            if (!(dot > 0.15))
                return null;

            Vector2D mid = (StartPoint + EndPoint) / 2d;

            // Thickness over dot is the mitre stretch. For example, dot = 0.5 with Thickness = 20
            // moves the corner 20 along dir2 instead of 10.
            return point + (mid - point).GetNormalized() * (thicknessOther / dot) / 2d + dir2 * (Thickness / dot) / 2d;
        }

        private Vector2D BuildPoint(Vector2D point, ConnectionPort port, bool isTop)
        {
            var line = EndPoint - StartPoint;

            // A zero-length wall has no normal, so all four corners collapse onto its midpoint.
            if (line.Length < 0.000000001d)
                return (StartPoint + EndPoint) / 2d;

            line = EndPoint - StartPoint;

            // Rotating by 90 degrees gives the side normal, so isTop picks which face the corner
            // sits on.
            line = line.Rotate(Math.PI / 2d);
            Vector2D normal = line.GetNormalized();
            if (!isTop)
                normal = -normal;

            Vector2D defauldPos = point + normal * Thickness / 2d;

            if (WallBuilders != null)
            {
                foreach (var builder in WallBuilders)
                {
                    line = builder.StartPoint - point;
                    double lengthStart = line.Length;

                    line = builder.EndPoint - point;
                    double lengthEnd = line.Length;

                    // Another builder is taken as joined here when either of its ends lies within
                    // 1 unit of this end.
                    if (lengthStart < 1d || lengthEnd < 1)
                    {
                        line = EndPoint - StartPoint;
                        var curDir = line.GetNormalized();
                        line = builder.EndPoint - builder.StartPoint;
                        var otherDir = line.GetNormalized();
                        line = curDir + otherDir;
                        var normal1 = line.Rotate(Math.PI / 2d);
                        line = curDir + otherDir;
                        // Skips joins where the two directions are nearly opposite (sum near zero)
                        // or nearly equal (difference near zero), since no bisector can be formed.
                        if (line.Length < 0.1)
                            continue;

                        line = curDir - otherDir;

                        if (line.Length < 0.1)
                            continue;


                        var index = CalcPoint(point, normal, Vector2D.Empty, normal1, 0d);
                        if (index != null)

                        {
                            return index.Value;
                        }
                    }
                }
            }

            if (port == null)
                return defauldPos;

            //otherwise process connector
            if (Connectors != null)
            {
                // Only a connector whose slave is this end's port and whose master is a wall
                // outline port changes the corner. The first one that gives a corner wins.
                foreach (var connector in Connectors)
                {
                    if (connector.SlavePort == port && connector.MasterPort is FloorPlanWallPort wall)
                    {
                        var index = CalcPoint(point, 
                            normal, wall.StartPoint, wall.EndPoint, 
                            wall.Thickness);

                        if (index != null)
                        {
                            return index.Value;
                        }
                    }
                }
            }

            return defauldPos;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets the bounding box of the floor plan element
        /// </summary>
        /// <returns>The Rectangle2D object representing the bounding box.</returns>
        public Rectangle2D GetBoundingBox()
        {
            // The bounds are a rotated rectangle anchored at the left-top corner, with length
            // along the wall and Thickness across. Mitred corners that stick out past this
            // rectangle are not included.
            return new LogicalBounds(LeftTopPoint,
                new Vector2D((EndPoint - StartPoint).Length, Thickness),
                GeometryUtilities.ConvertToDegrees((EndPoint - StartPoint).Angle)).GetBoundingBox();
        }

        /// <summary>
        /// Gets the geometry of the wall body.
        /// </summary>
        /// <returns>The geometry of the wall body.</returns>
        public DrawingPathGeometry GetBodyGeomery()
        {
            // The corners are visited in the order LT, LB, RB, RT, so the path runs around the
            // outline without crossing itself.
            DrawingPathGeometry pathGeom = new()
            {
                StartPoint = LeftTopPoint,
            };
            pathGeom.AddLine(LeftBottomPoint);
            pathGeom.AddLine(RightBottomPoint);
            pathGeom.AddLine(RightTopPoint);

            return pathGeom;
        }

        /// <summary>
        /// Gets the geometry of the wall border.
        /// </summary>
        /// <returns>The geometry of the wall border.</returns>
        public DrawingGeometry GetBorderGeometry()
        {
            var pathGeom = GetBodyGeomery();
            // The body path is reused for the border, turned into a closed stroke-only outline.
            pathGeom.IsFilled = false;
            pathGeom.IsClosed = true;

            return pathGeom;
        }
        #endregion
    }
}
