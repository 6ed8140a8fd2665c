/*
 * Adds two drag handles to linear dimensions. A round point reads and writes RightEndCalloutPoint,
 * and a square point reads and writes TextPosition. Each handle gets its getter and setter methods
 * and a comma-separated list of element property names.
 */
using System.Collections.Generic;
using Belrelio.Diagrams.FloorPlans.Dimensioning;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans.DesignTime.Dimensioning
{
    [AdornersProvider(typeof(FloorPlanLinearDimensionBase))]
    public class FloorPlanLinearDimensionBaseAdornersProvider
        : AdornersProvider<FloorPlanLinearDimensionBase>
    {
        public override void GetAdorners( FloorPlanLinearDimensionBase element, IList<Adorner> adorners )
        {
            base.GetAdorners( element, adorners );
            // The text handle's property list is the callout handle's list plus TextDisplacement.
            this.AddAdornerPoint( adorners, element, GetCalloutSizeControlPoint, SetCalloutSizeControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutWidth" );
            this.AddAdornerPoint( adorners, element, GetTextDisplacementControlPoint, SetTextDisplacementControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutWidth,TextDisplacement", PointAdornerStyle.Square );
        }

        public Vector2D GetCalloutSizeControlPoint( FloorPlanLinearDimensionBase element )
        {
            return element.RightEndCalloutPoint;
        }

        /// <summary>
        /// Writes the dragged position straight back to RightEndCalloutPoint.
        /// </summary>
        public void SetCalloutSizeControlPoint( FloorPlanLinearDimensionBase element, Vector2D value )
        {
            element.RightEndCalloutPoint = value;
        }

        public Vector2D GetTextDisplacementControlPoint( FloorPlanLinearDimensionBase element )
        {
            return element.TextPosition;
        }

        public void SetTextDisplacementControlPoint( FloorPlanLinearDimensionBase element, Vector2D value )
        {
            element.TextPosition = value;
        }
    }
}
