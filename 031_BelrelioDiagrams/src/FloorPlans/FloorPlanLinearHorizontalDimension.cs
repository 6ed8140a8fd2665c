/*
 * Callout fixed at minus 90 degrees, so only the horizontal distance counts. For example, (0,0) to
 * (30,40) gives 30.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.HorizontalDimension")]
    public class FloorPlanLinearHorizontalDimension : FloorPlanLinearDimensionBase
    {
        public override double CalloutAngleInRadians
        {
            get { return -Math.PI / 2; }
        }
    }

}
