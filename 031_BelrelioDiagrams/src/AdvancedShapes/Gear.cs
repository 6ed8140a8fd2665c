using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents a VisualElement that has the same shape as a gear wheel with any number of teeth.
    /// </summary>
    [StoredClass("Diagrams.Gear")]
    public class Gear : TextBlockBase
    {
        #region Fields

        public static readonly AutomatedPropertyKey StartAnglePropertyKey = new();
        public static readonly AutomatedPropertyKey SidesPropertyKey = new();
        public static readonly AutomatedPropertyKey InnerRadiusPropertyKey = new();
        public static readonly AutomatedPropertyKey NotchWidthPropertyKey = new();
        public static readonly AutomatedPropertyKey StepWidthPropertyKey = new();
        #endregion

        #region Automated properies
        [AutomatedProperty(DefaultValue = 0d, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public double StartAngle
        {
            get => (double)GetValue(StartAnglePropertyKey);
            set => SetValue(StartAnglePropertyKey, value);
        }

        [AutomatedProperty(DefaultValue = 12, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public int Sides
        {
            get => (int)GetValue(SidesPropertyKey);
            set => SetValue(SidesPropertyKey, value);
        }

        [AutomatedProperty(DefaultValue = 0.8d, IsNotNull = true)]
        [UpdatesVisuals]
        public double InnerRadius
        {
            get => (double)GetValue(InnerRadiusPropertyKey);
            set => SetValue(InnerRadiusPropertyKey, value);
        }

        public double RelativeInnerRadius
        {
            get => InnerRadius;
            set => InnerRadius = value;
        }

        [AutomatedProperty(DefaultValue = 0.25, IsNotNull = true)]
        [UpdatesVisuals]
        public double NotchWidth
        {
            get => (double)GetValue(NotchWidthPropertyKey);
            set => SetValue(NotchWidthPropertyKey, value);
        }

        [AutomatedProperty(DefaultValue = 0.25, IsNotNull = true)]
        [UpdatesVisuals]
        public double StepWidth
        {
            get => (double)GetValue(StepWidthPropertyKey);
            set => SetValue(StepWidthPropertyKey, value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the angle of a specific vertex in the gear shape.
        /// </summary>
        /// <param name="index">The index of the vertex.</param>
        /// <param name="isStart">Indicates whether the vertex is the starting vertex.</param>
        /// <returns>The angle of the vertex.</returns>
        public double GetVertexAngle(int index, bool isStart)
        {
            // The angular half-width of a tooth tip, as a fraction of one tooth's sector. For
            // example, with 12 sides and NotchWidth 0.25 it is 30 * 0.25 / 2 = 3.75 degrees.
            double vertex = 360d / Sides * NotchWidth / 2d;

            // Subtracting 90 puts the first tooth at the top when StartAngle is 0. An index moves
            // by 360 / Sides degrees, and a Sides value of 0 makes the division by zero produce
            // non-finite angles.
            return StartAngle - 90d + index * 360d / Sides + (isStart ? vertex :
                -vertex);
        }

        /// <summary>
        /// Gets the point of a specific vertex in the gear shape.
        /// </summary>
        /// <param name="index">The index of the vertex.</param>
        /// <param name="isStart">Indicates whether the vertex is the starting vertex.</param>
        /// <returns>The point of the vertex.</returns>
        public Vector2D GetVertexPoint(int index, bool isStart)
        {
            double angle = GeometryUtilities.ConvertToRadians(GetVertexAngle(index, isStart));
            return Size / 2d + new Vector2D(Size.X * Math.Cos(angle), Size.Y * Math.Sin(angle)) / 2d;
        }

        /// <summary>
        /// Gets the angle of a specific sub-vertex in the gear shape.
        /// </summary>
        /// <param name="index">The index of the sub-vertex.</param>
        /// <param name="isStart">Indicates whether the sub-vertex is the starting sub-vertex.</param>
        /// <returns>The angle of the sub-vertex.</returns>
        public double GetSubVertexAngle(int index, bool isStart)
        {
            double vertex = 360d / Sides * StepWidth / 2d;
            // Roots are offset by half a sector (180 / Sides), so each valley lies midway between
            // two teeth.
            return StartAngle - 90d + index * 360d / Sides + (180d / Sides) + (isStart ? vertex :
                -vertex);
        }

        /// <summary>
        /// Gets the point of a specific sub-vertex in the gear shape.
        /// </summary>
        /// <param name="index">The index of the sub-vertex.</param>
        /// <param name="isStart">Indicates whether the sub-vertex is the starting sub-vertex.</param>
        /// <returns>The point of the sub-vertex.</returns>
        public Vector2D GetSubVertexPoint(int index, bool isStart)
        {
            double angle = GeometryUtilities.ConvertToRadians(GetSubVertexAngle(index, isStart));
            // The root points sit on the outer ellipse scaled by RelativeInnerRadius. For example,
            // 0.8 puts them at 80% of the half-size.
            return Size / 2d + new Vector2D(Size.X * Math.Cos(angle), Size.Y * Math.Sin(angle)) / 2d * RelativeInnerRadius;
        }

        private List<Vector2D> GetPoints()
        {
            // Four points per tooth, in order: tip end, tip start, root end, root start. The
            // angles increase along this order, so the polygon does not cross itself. A Sides
            // value of 0 or less gives an empty list.
            List<Vector2D> points = new List<Vector2D>();

            for (int i = 0; i < Sides; i++)
            {
                points.Add(GetVertexPoint(i, false));
                points.Add(GetVertexPoint(i, true));
                points.Add(GetSubVertexPoint(i, false));
                points.Add(GetSubVertexPoint(i, true));
            }

            return points;
        }

        /// <summary>
        /// Draws the content of the visual element using the specified drawing context.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPoints());
        }
        #endregion
    }
}
