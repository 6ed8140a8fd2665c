/*
 * Callout at right angles to the base, so the dimension measures the full base length. For
 * example, (0,0) to (30,40) gives 50.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.EvenAlignedDimension")]
    public class FloorPlanLinearEvenAlignedDimension : FloorPlanLinearDimensionBase
    {
        public override double CalloutAngleInRadians
        {
            get
            {
                return (EndPoint - StartPoint).Angle - Math.PI / 2;
            }
        }
    }

}
