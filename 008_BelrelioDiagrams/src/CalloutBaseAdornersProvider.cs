/*
 * Supplies the design-time handles for callout shapes: the inherited handles plus one draggable
 * point for the callout's control point. The point is converted from the element's internal
 * coordinates to external ones for display and back when it is dragged.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(CalloutBase))]
    public class CalloutBaseAdornersProvider : AdornersProvider<CalloutBase>
    {
        public override void GetAdorners(CalloutBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            // The handle is given a condition that reads IsCallout, together with the names of the
            // properties it is tied to.
            AddAdornerPoint(adorners, element, GetCalloutControlPoint, SetCalloutControlPoint, "Location,Size,Rotation", () => element.IsCallout, "IsCallout");
        }

        /// <summary>
        /// Left empty, so this provider adds no connect handles for callouts.
        /// </summary>
        public override void GetConnectAdorners(CalloutBase element, IList<Adorner> adorners)
        {
        }

        public Vector2D GetCalloutControlPoint(CalloutBase element)
        {
            return element.ToExternalCoords(element.ActualControlPoint);
        }

        public void SetCalloutControlPoint(CalloutBase element, Vector2D value)
        {
            element.ActualControlPoint = element.ToInternalCoords(value);
        }
    }
}
