using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents linear <see cref="VisualElement"/> with dimension line used from room left to right wall internal borders.
    /// </summary>
    [StoredClass("FloorPlans.UnevenAlignedDimension")]
    public class FloorPlanLinearUnevenAlignedDimension : FloorPlanLinearDimensionBase
    {
        #region Automated properties definition
        /// <summary>
        /// Describe automated <see cref="AutomatedPropertyKey"/> for <see cref="CalloutSizeDifference"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey CalloutSizeDifferencePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Describe automated <see cref="AutomatedPropertyKey"/> for <see cref="CalloutWidth"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey CalloutWidthPropertyKey = new AutomatedPropertyKey();
        #endregion

        #region Automated properties
        /// <summary>
        /// Sets or gets difference in callout size to be used in case of uneven aligned dimension
        /// </summary>
        /// <remarks>Used to differentiate vertical external door dimension be drawn uneven.</remarks>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 60d, IsNotNull = true)]
        public double CalloutSizeDifference
        {
            get { return (double)GetValue(CalloutSizeDifferencePropertyKey); }
            set { SetValue(CalloutSizeDifferencePropertyKey, value); }
        }

        /// <summary>
        /// Sets or gets the width of the callouts to be used in case of uneven aligned dimension
        /// </summary>
        /// <remarks>Used to differentiate vertical external door dimension be drawn uneven.</remarks>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 60d, IsNotNull = true)]
        public double CalloutWidth
        {
            get { return (double)GetValue(CalloutWidthPropertyKey); }
            set { SetValue(CalloutWidthPropertyKey, value); }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets angle to be used for the callout extending.
        /// </summary>
        public override double CalloutAngleInRadians
        {
            // Perpendicular to the dimension line, so the callouts stay square to it however the
            // line is rotated.
            get { return ((EndPoint - StartPoint).Angle - System.Math.PI / 2); }
        }

        /// <summary>
        /// Gets second callout start point. Always refer to misaligned callout point.
        /// </summary>
        public override Vector2D RightEndCalloutPoint
        {
            get
            {
                // The point is pushed CalloutWidth along the dimension direction from the
                // perpendicular offset of StartPoint, measured by the projection onto the line
                // direction.
                return StartPoint + Vector2D.FromPolar(CalloutSize, CalloutAngleInRadians) +
                        (EndPoint - StartPoint).GetReScaleVector(CalloutWidth).GetProjection(Vector2D.Empty, Vector2D.FromPolar(1, CalloutAngleInRadians + System.Math.PI / 2));
            }
            set { base.RightEndCalloutPoint = value; }
        }

        /// <summary>
        /// Gets second callout end point.
        /// </summary>
        public override Vector2D RightStartCalloutPoint
        {
            get
            {
                // This callout is CalloutSizeDifference longer than the other, which gives the
                // uneven look; with both defaults of 60 it reaches 60 units further back.
                return RightEndCalloutPoint - Vector2D.FromPolar(CalloutSize + CalloutSizeDifference, CalloutAngleInRadians);
            }
        }
        #endregion
    }
}
