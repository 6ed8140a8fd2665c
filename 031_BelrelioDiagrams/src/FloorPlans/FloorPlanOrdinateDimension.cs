/*
 * Shows the distance between StartPoint and EndPoint across the measurement Direction, for example
 * the Y difference when Direction is X. The text sits at CalloutPoint. Its Direction coordinate is
 * StartPoint's plus CalloutSize, and its other coordinate is EndPoint's. A line joins CalloutPoint
 * to EndPoint, and TextPosition aliases CalloutPoint, so moving the text changes CalloutSize.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents an ordinate dimension.
    /// </summary>
    [StoredClass("FloorPlans.OrdinateDimension")]
    public class FloorPlanOrdinateDimension: FloorPlanDimensionBase
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public FloorPlanOrdinateDimension()
        {
            TextBackground = FillPattern.White;
        }

        /// <summary>
        /// The size of the callout.
        /// </summary>
        [AutomatedProperty(DefaultValue = 40.0, IsNotNull = true)]
        [UpdatesVisuals]
        public double CalloutSize
        {
            get
            {
                return (double) GetValue(CalloutSizePropertyKey);
            }
            set
            {
                SetValue(CalloutSizePropertyKey, value);
            }
        }

        /// <summary>
        /// Direction of the measurement.
        /// </summary>
        [AutomatedProperty(DefaultValue = Direction.X, IsNotNull = true)]
        [UpdatesVisuals]
        public Direction Direction
        {
            get { return (Direction) GetValue(DirectionPropertyKey); }
            set { SetValue(DirectionPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the callout point.
        /// </summary>
        public Vector2D CalloutPoint
        {
            get
            {
                // Example: StartPoint (0, 0), EndPoint (30, 50), Direction X and CalloutSize 40
                // put the callout at (40, 50), and the value is 50 before unit conversion.
                return new Vector2D(Direction, StartPoint[Direction] + CalloutSize,
                    EndPoint[Vector2D.PerpendicularDirection(Direction)]);
            }
            set
            {
                // Only the Direction part of the offset from StartPoint is stored. The
                // perpendicular part of a dragged point is dropped, because that coordinate always
                // follows EndPoint.
                CalloutSize = (value - StartPoint)[Direction];
            }
        }

        /// <inheritdoc />
        public override string DigitalText
        {
            get
            {
                // Taking the absolute value means the order of the two points does not change the
                // sign. The value is formatted with at most two decimals.
                return String.Format("{0:0.##}", ConvertToDrawingUnit(Math.Abs((EndPoint - StartPoint)[Vector2D.PerpendicularDirection(Direction)])));
            }
        }

        /// <inheritdoc />
        public override Vector2D TextPosition
        {
            get => CalloutPoint;
            set => CalloutPoint = value;
        }

        /// <inheritdoc />
        public override Vector2D TextPivot => new Vector2D(0.5, 1);

        /// <inheritdoc />
        public override Rectangle2D GetBoundingBox()
        {
            // The callout is included because it can lie outside the span between the two end
            // points.
            return GeometryUtilities.CalculateBounds(new[] {StartPoint, EndPoint, CalloutPoint});
        }

        /// <inheritdoc />
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawLine(context, CalloutPoint, EndPoint);
            context.DrawText(ActualText, TextPosition, TextAlign.Left, TextPivot, this.GetFont(),
                TextFill, TextBackground);
        }

        /// <summary>
        /// A property key for the <see cref="CalloutSize"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey CalloutSizePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// A property key for the <see cref="Direction"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey DirectionPropertyKey = new AutomatedPropertyKey();
    }
}
