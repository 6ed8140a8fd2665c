using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// A base class for openings with doors.
    /// </summary>
    public abstract class FloorPlanDoorBase : FloorPlanHitch
    {
        #region Dependency properties

        /// <summary>
        /// Gets or sets a key for providing access and modification for <see cref="Angle"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey AnglePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the angle from the base line.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = Math.PI / 2, IsNotNull = true)]
        public double Angle
        {
            get
            {
                return (double)GetValue(AnglePropertyKey);
            }
            set
            {
                SetValue(AnglePropertyKey, value);
            }
        }

        #endregion Dependency properties

        #region Protected methods

        /// <summary>
        /// Gets the given value unless it is too near to zero.
        /// </summary>
        /// <param name="value">Value to clamp.</param>
        protected double GetPositive(double value)
        {
            // The floor of 1 keeps door lengths from being zero or negative when the borders use
            // up the whole width.
            return Math.Max(1, value);
        }

        /// <summary>
        /// Gets the sign of the given angle.
        /// If the sign is zero, it returns the default value.
        /// </summary>
        /// <param name="angle">Angle to check.</param>
        /// <param name="defaultSign">The value to return if the sign is zero.</param>
        /// <returns></returns>
        protected int GetSign(double angle, int defaultSign)
        {
            // A result of zero happens at an angle of 0 or π. Falling back to defaultSign keeps
            // the door on a definite side of the wall.
            var res = Math.Sign(Math.Sin(angle));
            return res != 0 ? res : defaultSign;
        }

        /// <summary>
        /// Gets points of a door given its position in the linear coordinate.
        /// </summary>
        /// <param name="data">Data about the door.</param>
        /// <returns></returns>
        protected Vector2D[] GetDoorPoints(DoorData data)
        {
            var pos = data.GetPosition();
            var length = data.GetLength();
            var depth = Height / 3;
            // AngleSign flips the swing side per leaf. A negative Angle swings the leaf to the
            // opposite face of the wall.
            var alpha = Angle * data.AngleSign;
            var alphaSign = GetSign(alpha, data.AngleSign);
            // beta is perpendicular to the leaf and turned toward the hinge side, and it is used
            // for the leaf's thickness.
            var beta = alpha - Math.PI / 2 * alphaSign;

            // The hinge sits on the wall face on the swing side (±Height/2), not on the
            // centerline.
            var lb = GetPoint(pos, alphaSign * Height / 2);
            var lt = GetPoint(pos + data.DirectionSign * length * Math.Cos(alpha), alphaSign * Height / 2 + length * Math.Sin(alpha));
            var rb = GetPoint(pos + data.DirectionSign * depth * Math.Cos(beta), alphaSign * Height / 2 + depth * Math.Sin(beta));
            var rt = lt + (rb - lb);
            // The order is hinge, tip, the tip's thickness corner, then the hinge's thickness
            // corner. DoorControlPoint relies on index 1 being the tip.
            return new Vector2D[] { lb, lt, rt, rb };
        }

        /// <summary>
        /// Data of a door element.
        /// </summary>
        protected class DoorData
        {
            /// <summary>
            /// Gets a sign of the opening angle.
            /// </summary>
            public int AngleSign { get; set; }

            /// <summary>
            /// Gets the direction sign.
            /// </summary>
            public int DirectionSign { get; set; }

            /// <summary>
            /// Gets an action for calculating the position in linear coordinates.
            /// </summary>
            public Func<double> GetPosition { get; set; }

            /// <summary>
            /// Gets an action for calculating length.
            /// </summary>
            public Func<double> GetLength { get; set; }

            /// <summary>
            /// Initializes an instance of the <see cref="DoorData"/> class.
            /// </summary>
            /// <param name="angleSign">A sign of the opening angle.</param>
            /// <param name="directionSign">The direction sign.</param>
            /// <param name="getPosition">An action for calculating the position in linear coordinates.</param>
            /// <param name="getLength">An action for calculating length.</param>
            public DoorData(int angleSign, int directionSign, Func<double> getPosition, Func<double> getLength)
            {
                AngleSign = angleSign;
                DirectionSign = directionSign;
                GetPosition = getPosition;
                GetLength = getLength;
            }
        }

        /// <summary>
        /// Returns data about doors.
        /// </summary>
        protected abstract List<DoorData> GetDoors();

        #endregion Protected methods

        #region FloorPlanDoubleDoorBase implementation

        /// <summary>
        /// Gets a control point that defines position of the door
        /// by means of dragging with a mouse.
        /// </summary>
        public Vector2D DoorControlPoint
        {
            get
            {
                // This uses only the first door, so a drag controls every leaf through the shared
                // Angle.
                var points = GetDoorPoints(GetDoors().First());
                return points[1];
            }
            set
            {
                var center = Center;
                Vector2D directionX = GetPoint(1, 0) - center;
                Vector2D directionY = GetPoint(0, 1) - center;
                Vector2D vec = value - center;
                var x = vec * directionX;
                var y = vec * directionY;
                // A point inside the wall band closes the door (Angle 0) rather than producing a
                // near-zero atan.
                if (Math.Abs(y) < Height / 2 + 0.000000001)
                {
                    Angle = 0;
                    return;
                }

                // Calculate sign
                var ySign = Math.Sign(y);
                // Get absolute value of y
                y = Math.Abs(y) - Height / 2;

                // The desired sign means rotation from the first point.
                // The second point is defined. Here, the second point is moved to the first one.
                // Hence, we can invert the value.
                var doorData = GetDoors().First();
                // x becomes the distance from the first door's hinge, measured along its opening
                // direction.
                x = (doorData.GetPosition() - x) * -doorData.DirectionSign;
                Angle = ySign * Math.Atan2(y, x);
            }
        }

        /// <summary>
        /// Draws the content of the object.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The perimeter is filled with a transparent pen, which blanks the wall beneath the
            // door.
            DrawWhitePolygon(context, GetPerimeterPoints(), Pen.Transparent);

            // Draw side borders
            var left = - AbsoluteWidth / 2 + Border;
            var right = AbsoluteWidth / 2 - Border;
            // The jamb notches reach from −gap to +gap, which is one third of the wall height.
            var gap = Height / 6;
            var borderThickness = Border / 2;
            DrawWhitePolygon(context,
                new Vector2D[] {
                        LeftTopPoint, LeftTopBorderPoint,
                        GetPoint(left, -gap), GetPoint(left + borderThickness, -gap), GetPoint(left + borderThickness, gap), GetPoint(left, gap),
                        LeftBottomBorderPoint, LeftBottomPoint });
            DrawWhitePolygon(context,
                new Vector2D[] {
                        RightTopPoint, RightTopBorderPoint,
                        GetPoint(right, -gap), GetPoint(right - borderThickness, -gap), GetPoint(right - borderThickness, gap), GetPoint(right, gap),
                        RightBottomBorderPoint, RightBottomPoint });

            // Draw arcs of doors
            foreach (DoorData doorData in GetDoors())
            { 
                Vector2D[] points = GetDoorPoints(doorData);
                var lb = points[0];
                var lt = points[1];
                var rt = points[2];
                var rb = points[3];
                var alphaSign = GetSign(Angle * doorData.AngleSign, doorData.AngleSign);
                var length = doorData.GetLength();
                // The swing arc runs from the leaf tip to the closed position on the wall face.
                // The sweep direction follows the combined sign so that it stays on the swing
                // side.
                this.DrawArc(context, lt, GetPoint(doorData.GetPosition() + doorData.DirectionSign * length, alphaSign * Height / 2), 0,
                    false, length, length, alphaSign * doorData.DirectionSign == 1 ? DrawingSweepDirection.Clockwise : DrawingSweepDirection.Counterclockwise,
                    this.GetPen());
                // The leaf is drawn after its arc, so it covers the arc's end.
                DrawWhitePolygon(context, new Vector2D[] { lb, lt, rt, rb });
            }
        }

        #endregion FloorPlanDoubleDoorBase implementation
    }
}
