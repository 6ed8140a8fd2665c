using System;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents linear <see cref="VisualElement"/> with dimension line.
    /// </summary>
    [StoredClass("FloorPlans.HorizontalDimension")]
    public class FloorPlanLinearHorizontalDimension : FloorPlanLinearDimensionBase
    {
        #region Public Properties

        /// <summary>
        /// Gets false angle to be used for callout.
        /// </summary>
        public override double CalloutAngleInRadians
        {
            // The angle is fixed, so the callouts are always vertical whatever angle the dimension
            // line has.
            get { return -Math.PI / 2; }
        }
        #endregion
    }
}
