/*
 * Adds two draggable points to a cloud callout, one for each of its control points. The control
 * points are stored as absolute positions in the shape's internal coordinates. Each getter
 * converts the stored point to external coordinates, and each setter converts the dragged position
 * back with no scaling or clamping. Each point's property list names only its own control point,
 * along with Location, Size and Rotation.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(CloudCallout))]
    public class CloudCalloutAdornersProvider : AdornersProvider<CloudCallout>
    {
        public override void GetAdorners(CloudCallout element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetFirstControlPoint, this.SetFirstControlPoint, "Location,Size,Rotation,FirstControlPoint");
            this.AddAdornerPoint(adorners, element, this.GetSecondControlPoint, this.SetSecondControlPoint, "Location,Size,Rotation,SecondControlPoint");
        }

        public Vector2D GetFirstControlPoint(CloudCallout element)
        {
            return element.ToExternalCoords(element.AbsoluteFirstControlPoint);
        }

        public void SetFirstControlPoint(CloudCallout element, Vector2D value)
        {
            element.AbsoluteFirstControlPoint = element.ToInternalCoords(value);
        }

        public Vector2D GetSecondControlPoint(CloudCallout element)
        {
            return element.ToExternalCoords(element.AbsoluteSecondControlPoint);
        }

        public void SetSecondControlPoint(CloudCallout element, Vector2D value)
        {
            element.AbsoluteSecondControlPoint = element.ToInternalCoords(value);
        }
    }
}
