using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Base for shapes whose vertices are spaced evenly on the ellipse inscribed in the bounds,
    /// the first one at StartAngle degrees from the top.
    /// </summary>
    public abstract class NGonBase : TextBlockBase
    {
        public static readonly AutomatedPropertyKey StartAnglePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public double StartAngle
        {
            get { return (double)GetValue(StartAnglePropertyKey); }
            set { SetValue(StartAnglePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey SidesPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 5, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public int Sides
        {
            get { return (int)GetValue(SidesPropertyKey); }
            set { SetValue(SidesPropertyKey, value); }
        }

        public double GetVertexAngle(int index)
        {
            return StartAngle - 90 + index * 360.0 / Sides;
        }

        /// <summary>
        /// The vertex in local coordinates. For example, a 100x100 pentagon with StartAngle 0 has
        /// vertex 0 at (50,0).
        /// </summary>
        public Vector2D GetVertexPoint(int index)
        {
            double angle = GeometryUtilities.ConvertToRadians(GetVertexAngle(index));
            return Size / 2 + new Vector2D(Size.X * Math.Cos(angle), Size.Y * Math.Sin(angle)) / 2;
        }
    }
}
