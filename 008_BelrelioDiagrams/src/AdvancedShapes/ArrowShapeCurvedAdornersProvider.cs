/*
 * Gives an ArrowShapeCurved one handle that edits its ActualControlPoint directly. The point is
 * converted between the element's internal frame and external coordinates.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeCurved))]
    public class ArrowShapeCurvedAdornersProvider : AdornersProvider<ArrowShapeCurved>
    {
        public override void GetAdorners(ArrowShapeCurved element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,CurvedKind,ArrowCapHeight,ArrowWidth");
        }

        public Vector2D GetControlPoint(ArrowShapeCurved element)
        {
            return element.ToExternalCoords(element.ActualControlPoint);
        }
        public void SetControlPoint(ArrowShapeCurved element, Vector2D value)
        {
            // The whole internal point is stored unchanged; no clamping happens in this setter.
            element.ActualControlPoint = element.ToInternalCoords(value);
        }
    }
}
