/*
 * Adds one draggable handle for a callout's control point to the base adorners. The getter adds
 * Location to the stored ActualControlPoint and converts it to external coordinates, and the
 * setter reverses both steps.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(CalloutBase))]
    public class CalloutBaseAdornersProvider : AdornersProvider<CalloutBase>
    {
        public override void GetAdorners(CalloutBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetCalloutControlPoint, SetCalloutControlPoint, "");
        }

        public Vector2D GetCalloutControlPoint(CalloutBase element)
        {
            return element.ToExternalPoint(element.ActualControlPoint + element.Location);
        }

        public void SetCalloutControlPoint(CalloutBase element, Vector2D value)
        {
            // Subtracting Location after converting back keeps ActualControlPoint stored relative
            // to the shape, matching what the getter adds.
            element.ActualControlPoint = element.ToInternalPoint(value) - element.Location;
        }
    }
}
