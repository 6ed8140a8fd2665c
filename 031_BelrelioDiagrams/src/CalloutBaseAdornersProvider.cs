/*
 * Adds one draggable control-point adorner to callout elements. The getter and setter below form a
 * matched pair: reading maps the stored internal control point to external coordinates, and
 * writing maps a dragged position back.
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

            // The adorner's condition reads element.IsCallout each time it is checked, so the
            // point depends on that flag rather than on its value when the list was built.
            this.AddAdornerPoint(adorners, element, 
                GetCalloutControlPoint, 
                SetCalloutControlPoint, 
                "Location,Size,Rotation", () => element.IsCallout, "IsCallout");
        }

        /// <summary>
        /// Left empty without calling base, so callouts contribute no connection adorners here.
        /// </summary>
        public override void GetConnectAdorners(CalloutBase element, IList<Adorner> adorners)
        {

        }

        public Vector2D GetCalloutControlPoint(CalloutBase element) => element.ToExternalCoords(element.ActualControlPoint);

        public void SetCalloutControlPoint(CalloutBase element, Vector2D value) => element.ActualControlPoint = element.ToInternalCoords(value);
    }
}
