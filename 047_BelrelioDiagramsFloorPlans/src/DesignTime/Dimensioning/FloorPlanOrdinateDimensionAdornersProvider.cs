/*
 * Gives ordinate dimensions a single drag handle at CalloutPoint. Dragging it writes the position
 * back to CalloutPoint, and the handle is registered with the names StartPoint, EndPoint and
 * CalloutSize.
 */
using System.Collections.Generic;
using System.Windows;
using Belrelio.Diagrams.FloorPlans.Dimensioning;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans.DesignTime.Dimensioning
{
    [AdornersProvider(typeof(FloorPlanOrdinateDimension))]
    public class FloorPlanOrdinateDimensionAdornersProvider
        : AdornersProvider<FloorPlanOrdinateDimension>
    {
        public override void GetAdorners( FloorPlanOrdinateDimension element, IList<Adorner> adorners )
        {
            base.GetAdorners( element, adorners );
            this.AddAdornerPoint( adorners, element, GetControlPoint, SetControlPoint, "StartPoint,EndPoint,CalloutSize" );
        }

        public Vector2D GetControlPoint( FloorPlanOrdinateDimension element )
        {
            return element.CalloutPoint;
        }

        /// <summary>
        /// The whole position is assigned, so any change to the callout geometry is left to the
        /// element.
        /// </summary>
        public void SetControlPoint( FloorPlanOrdinateDimension element, Vector2D value )
        {
            element.CalloutPoint = value;
        }
    }
}
