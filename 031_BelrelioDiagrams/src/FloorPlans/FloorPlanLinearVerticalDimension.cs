using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a vertical linear dimension.
    /// </summary>
    [StoredClass("FloorPlans.VerticalDimension")]
    public class FloorPlanLinearVerticalDimension: FloorPlanLinearDimensionBase
    {
        /// <inheritdoc />
        public override double CalloutAngleInRadians => 0;
    }
}
