/*
 * Adds one draggable point to curved arrows on top of the base adorners. The point is the
 * element's ActualControlPoint, converted to external coordinates for display and back to internal
 * coordinates when dragged.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams.AdvancedShapes
{
  [AdornersProvider(typeof(ArrowShapeCurved))]
  public class ArrowShapeCurvedAdornersProvider : AdornersProvider<ArrowShapeCurved>
  {
    public override void GetAdorners(ArrowShapeCurved element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      // The comma-separated trigger list names the element properties tied to refreshing this
      // point; it must be extended if GetControlPoint ever reads another property.
      this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,CurvedKind,ArrowCapHeight,ArrowWidth");
    }

    public Vector2D GetControlPoint(ArrowShapeCurved element)
    { return element.ToExternalCoords(element.ActualControlPoint); }

    public void SetControlPoint(ArrowShapeCurved element, Vector2D value)
    { element.ActualControlPoint = element.ToInternalCoords(value); }
  }
}
