using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Core;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a base class for a various types of doors. SingleFloorPlanDoor, for example, contains only one wing of a door.
    /// </summary>
    public abstract class FloorPlanDoorBase : FloorPlanHitch
    {
        /// <summary>
        /// Describes the door in the natural direction, with control point at the left top corner.
        /// </summary>
        protected class DoorData
        {
            #region Public Properties

            /// <summary>
            /// Gets or sets the sign of the door opening angle.
            /// </summary>
            public int AngleSign { get; set; }

            /// <summary>
            /// Gets or sets the sign of the direction from the hinge to the door leaf.
            /// </summary>
            public int DirectionSign { get; set; }

            /// <summary>
            /// A function that returns the position of the door hinge in the door coordinate system.
            /// </summary>
            public Func<double> GetPosition { get; set; }

            /// <summary>
            /// A function that returns the length of the door leaf.
            /// </summary>
            public Func<double> GetLength { get; set; }

            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the DoorData.
            /// </summary>
            /// <param name="angleSign">
            /// An initial value for the <see cref="AngleSign"/> property.
            /// </param>
            /// <param name="directionSign">
            /// An initial value for the <see cref="DirectionSign"/> property.
            /// </param>
            /// <param name="getPosition">
            /// An initial value for the <see cref="GetPosition"/> property.
            /// </param>
            /// <param name="getLength">
            /// An initial value for the <see cref="GetLength"/> property.
            /// </param>
            public DoorData(int angleSign, int directionSign, Func<double> getPosition, Func<double> getLength)
            {
                AngleSign  = angleSign;
                DirectionSign = directionSign;
                GetPosition = getPosition;
                GetLength = getLength;
            }

            #endregion
        }

        #region AllPropertyKeys
        /// <summary>
        /// A property key for the <see cref="Angle"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey AnglePropertyKey = new AutomatedPropertyKey();

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the angle of the door between wall directions.
        /// </summary>
        [AutomatedProperty(DefaultValue = Math.PI / 2, IsNotNull = true)]
        [UpdatesVisuals]
        public double Angle
        {
            get
            {
                return (double) GetValue(AnglePropertyKey);
            }
            set
            {
                SetValue(AnglePropertyKey, value);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Makes the specified value at least one.
        /// </summary>
        /// <param name="value">
        /// A value to limit.
        /// </param>
        protected double GetPositive(double value)
        {
            return Math.Max(1, value);
        }

        /// <summary>
        /// Gets a door sign for a given angle and a default value.
        /// </summary>
        /// <param name="angle">
        /// An angle to determine the sign.
        /// </param>
        /// <param name="defaultSign">
        /// A value that will be returned if the resolved sign is zero.
        /// </param>
        protected int GetSign(double angle, int defaultSign)
        {
            int angleSign = Math.Sign(Math.Sin(angle));
            if (angleSign != 0)
            {
                return angleSign;
            }
            return defaultSign;
        }

        /// <summary>
        /// Calculates the door points from the angle parameter.
        /// </summary>
        /// <param name="data">
        /// A description of the door.
        /// </param>
        protected Vector2D[] GetDoorPoints(DoorData data)
        {
            double position = data.GetPosition();
            double length = data.GetLength();
            // The spacing of the leaf's thickness is a third of the wall height.
            double half = Height/3;
            double angle = Angle * data.AngleSign;
            // At Angle 0 or pi the sine is zero, so the door's own AngleSign keeps the leaf on its
            // usual side of the wall.
            int sign = GetSign(angle, data.AngleSign);
            // Angle a quarter turn back from the leaf, giving the direction of the leaf's
            // thickness; for Angle = pi/2 and sign 1 it is 0.
            double extrapolation = (angle - (Math.PI / 2) * sign);

            // Points before applying the angle
            var p1 = GetPoint(position, sign * Height / 2);
            // The hinge sits on the wall face on the opening side; the leaf end is length along
            // the door angle from there, with the X component mirrored by DirectionSign.
            var p2 = GetPoint(position + data.DirectionSign * length * Math.Cos(angle),
                sign * Height / 2 + length * Math.Sin(angle));
            var p3 = GetPoint(position + data.DirectionSign * half * Math.Cos(extrapolation),
                sign * Height/2 + half * Math.Sin(extrapolation));

            // second (equal to first) point of the polygon
            var p3P = p2 + (p3 - p1);

            // All polygon points
            return new Vector2D[] {p1, p2, p3P, p3};
        }

        /// <summary>
        /// Gets or sets a control point of an active door.
        /// </summary>
        public Vector2D DoorControlPoint
        {
            get
            {
                // The first door in GetDoors is always the one the control point drives.
                return GetDoorPoints(GetDoors().First())[1];
            }
            set
            {
                var center = Center;
                var v1 = GetPoint(1, 0) - center;
                var v2 = GetPoint(0, 1) - center;
                var v = value - center;

                var s1 = Vector2D.DotProduct(v, v1);
                var s2 = Vector2D.DotProduct(v, v2);

                // A point inside the wall thickness closes the door.
                if (Math.Abs(s2) < Height / 2 + 1e-9)
                {
                    Angle = 0;
                    return;
                }

                var sign = Math.Sign(s2);
                s2 = Math.Abs(s2) - Height / 2;

                var doorDescription = GetDoors().First();
                // The position is measured from the hinge and flipped by DirectionSign, so Atan2
                // gives the angle from the wall on the leaf's side.
                s1 = (doorDescription.GetPosition() - s1) * -doorDescription.DirectionSign;

                // Example: a point 40 past the hinge along the leaf and 40 beyond the wall face
                // gives Angle = pi/4, negated on the other face.
                Angle = sign * Math.Atan2(s2, s1);
            }
        }

        #endregion

        #region Private Methods

        /// <inheritdoc />
        protected override void DrawContent(IDrawingContext context)
        {
            // Painting the perimeter white first hides the wall under the opening.
            DrawWhitePolygon(context, GetPerimeterPoints(), Pen.Transparent);

            // Fill doorway.
            double l = -AbsoluteWidth/2 + Border;
            double r = AbsoluteWidth/2 - Border;
            double h = Height/6;
            double border = Border/2;

            DrawWhitePolygon(context,
                new [] {LeftTopPoint, LeftTopBorderPoint, GetPoint(l, -h), GetPoint(l + border, -h),
                    GetPoint(l + border, h), GetPoint(l, h), LeftBottomBorderPoint, LeftBottomPoint}, null);

            DrawWhitePolygon(context,
                new[] {RightTopPoint, RightTopBorderPoint, GetPoint(r, -h), GetPoint(r - border, -h),
                    GetPoint(r - border, h), GetPoint(r, h), RightBottomBorderPoint, RightBottomPoint}, null);

            foreach (var doorData in GetDoors())
            {
                // All door points
                var points = GetDoorPoints(doorData);
                var p1 = points[0];
                var p2 = points[1];
                var p3P = points[2];
                var p3 = points[3];

                int sign = GetSign(Angle * doorData.AngleSign, doorData.AngleSign);

                double length = doorData.GetLength();
                // The swing arc runs from the leaf end back to the closed position on the wall
                // face; its direction follows the side and the hinge direction so it stays on the
                // swept side.
                this.DrawArc(context, p2, GetPoint(doorData.GetPosition() + length * doorData.DirectionSign,
                    sign * Height / 2), 0, false, length, length,
                    sign * doorData.DirectionSign == 1 ? DrawingSweepDirection.Clockwise : DrawingSweepDirection.Counterclockwise,
                    this.GetPen());

                DrawWhitePolygon(context, new[] {p1, p2, p3P, p3}, null);
            }
        }

        #endregion

        #region Abstract Members

        /// <summary>
        /// Gets an array of door descriptions.
        /// </summary>
        protected abstract List<DoorData> GetDoors();

        #endregion
    }
}
