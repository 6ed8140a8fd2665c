/*
 * Aligned dimension whose dimension line has the fixed length CalloutWidth along the base
 * direction, so EndPoint sets only the direction. The right extension line is longer than the left
 * by CalloutSizeDifference and crosses back past the base line.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.UnevenAlignedDimension")]
    public class FloorPlanLinearUnevenAlignedDimension : FloorPlanLinearDimensionBase
    {
        [AutomatedProperty(DefaultValue = 60d, IsNotNull = true)]
        [UpdatesVisuals]
        public double CalloutSizeDifference
        {
            get { return (double)GetValue(CalloutSizeDifferencePropertyKey); }
            set { SetValue(CalloutSizeDifferencePropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey CalloutSizeDifferencePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 60d, IsNotNull = true)]
        [UpdatesVisuals]
        public double CalloutWidth
        {
            get { return (double)GetValue(CalloutWidthPropertyKey); }
            set { SetValue(CalloutWidthPropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey CalloutWidthPropertyKey = new AutomatedPropertyKey();

        public override double CalloutAngleInRadians
        {
            get
            {
                return (EndPoint - StartPoint).Angle - Math.PI / 2;
            }
        }

        public override Vector2D RightEndCalloutPoint
        {
            get
            {
                var a = Vector2D.FromPolar(CalloutSize, CalloutAngleInRadians);
                var innerPoint = StartPoint + a;
                var vEd = (EndPoint - StartPoint).GetReScaleVector(CalloutWidth);
                // With Start at (0,0), End at (100,0) and the defaults, LeftEnd is (0,-40) and
                // this point is (60,-40). The measured length is therefore 60 before unit
                // conversion, whatever the distance to EndPoint.
                return innerPoint + vEd.GetProjection(Vector2D.Empty, Vector2D.FromPolar(1, CalloutAngleInRadians + Math.PI / 2));
            }
            set
            {
                // The base projection still yields CalloutSize, because the width offset is
                // perpendicular to the callout.
                base.RightEndCalloutPoint = value;
            }
        }
        public override Vector2D RightStartCalloutPoint
        {
            get
            {
                // Steps back CalloutSize plus CalloutSizeDifference from the right end. With the
                // defaults that is 100 from (60,-40), giving (60,60).
                return RightEndCalloutPoint - Vector2D.FromPolar(CalloutSize + CalloutSizeDifference, CalloutAngleInRadians);
            }
        }
    }

}
