using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents the base class for visual elements that are arcs.
    /// </summary>
    public abstract class ArcBase : TextBlockBase
    {
        #region Fields
        public static readonly AutomatedPropertyKey StartAnglePropertyKey = new();
        public static readonly AutomatedPropertyKey EndAnglePropertyKey = new();
        #endregion

        #region Automated properties
        [AutomatedProperty(DefaultValue = 0d, IsNotNull = true)]
        [UpdatesVisuals]
        public double StartAngle
        {
            get => (double)GetValue(StartAnglePropertyKey);
            set => SetValue(StartAnglePropertyKey, value);
        }


        [AutomatedProperty(DefaultValue = 270d, IsNotNull = true)]
        [UpdatesVisuals]
        public double EndAngle
        {
            get => (double)GetValue(EndAnglePropertyKey);
            set => SetValue(EndAnglePropertyKey, value);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Draws the content of the control using the specified drawing context.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            double startAngle = StartAngle;

            // Only one turn is added, so angles below -360 stay negative. The later comparisons
            // assume values in 0 to 360.
            if (startAngle < 0d)
                startAngle += 360d;

            double endAngle = EndAngle;

            if (endAngle < 0d)
                endAngle += 360d;

            // A point on the inscribed ellipse. For example, with Size (100, 50) and an angle of
            // 0, start is (100, 25).
            Vector2D start = Size / 2d + (new Vector2D(Math.Cos(GeometryUtilities.ConvertToRadians(startAngle)),
                Math.Sin(GeometryUtilities.ConvertToRadians(startAngle))).MultiplyComponents(Size / 2d));

            Vector2D end = Size / 2d + (new Vector2D(Math.Cos(GeometryUtilities.ConvertToRadians(endAngle)),
                Math.Sin(GeometryUtilities.ConvertToRadians(endAngle))).MultiplyComponents(Size / 2d));

            // Because the sweep is always clockwise, the large-arc flag depends on whether the
            // clockwise span from start to end is over 180. For example, start 0 and end 270 gives
            // true XOR false, which is a large arc. Start 270 and end 0 gives true XOR true, which
            // is a small arc.
            bool isLargerArc = Math.Abs(startAngle - endAngle) > 180d ^ startAngle > endAngle;

            DrawContent(context, startAngle, endAngle, start, end, isLargerArc);
        }

        /// <summary>
        /// Draws the content of the control using the specified drawing context.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        /// <param name="startAngle">The start angle of the arc.</param>
        /// <param name="endAngle">The end angle of the arc.</param>
        /// <param name="startPoint">The start point of the arc.</param>
        /// <param name="endPoint">The end point of the arc.</param>
        /// <param name="isLargerArc">A value indicating whether the arc is a large arc.</param>
        protected abstract void DrawContent(IDrawingContext context, double startAngle,
            double endAngle, Vector2D startPoint, Vector2D endPoint, bool isLargerArc);
        #endregion
    }
}
