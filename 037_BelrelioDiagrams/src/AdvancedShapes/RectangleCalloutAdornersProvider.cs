/*
 * Adds two draggable points to a rectangle callout, on top of the base adorners. They expose
 * LeftControlPoint and RightControlPoint. Each getter converts the stored point into external
 * coordinates to place its handle. Each setter stores the dragged position converted back into the
 * shape's internal coordinates.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(RectangleCallout))]
    public class RectangleCalloutAdornersProvider : AdornersProvider<RectangleCallout>
    {
        public override void GetAdorners(RectangleCallout element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetLeftControlPoint, SetLeftControlPoint, "Location,Size,Rotation,ControlPoint");
            // The right handle uses the same conversion pair as the left one and passes the same
            // property list.
            this.AddAdornerPoint(adorners, element, GetRightControlPoint, SetRightControlPoint, "Location,Size,Rotation,ControlPoint");
        }

        public Vector2D GetLeftControlPoint(RectangleCallout element)
        {
            return element.ToExternalCoords(element.LeftControlPoint);
        }

        public void SetLeftControlPoint(RectangleCallout element, Vector2D value)
        {
            element.LeftControlPoint = element.ToInternalCoords(value);
        }

        public Vector2D GetRightControlPoint(RectangleCallout element)
        {
            return element.ToExternalCoords(element.RightControlPoint);
        }

        public void SetRightControlPoint(RectangleCallout element, Vector2D value)
        {
            element.RightControlPoint = element.ToInternalCoords(value);
        }
    }
}
