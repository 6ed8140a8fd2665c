using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Dimension line for measuring a straight segment.
    /// </summary>
    [StoredClass("FloorPlans.EvenAlignedDimension")]
    public class FloorPlanLinearEvenAlignedDimension : FloorPlanLinearDimensionBase
    {
        /// <summary>
        /// Gets the angle of the callouts in radians.
        /// </summary>
        public override double CalloutAngleInRadians
        {
            get
            {
                Vector2D direction = EndPoint - StartPoint;
                return direction.Angle - Math.PI / 2;
            }
        }
    }
}
