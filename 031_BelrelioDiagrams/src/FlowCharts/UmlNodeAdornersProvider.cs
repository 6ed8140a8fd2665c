/*
 * Adds one draggable point to a UmlNode's base handles for its control point. The point is
 * refreshed on changes to location, size, rotation or ControlPoint.
 */
using System.Collections.Generic;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
  [AdornersProvider(typeof(UmlNode))]
  public class UmlNodeAdornersProvider : AdornersProvider<UmlNode>
  {
    public override void GetAdorners(
      UmlNode element,
      IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);

      this.AddAdornerPoint(adorners, element,
        this.GetControlPoint,
        this.SetControlPoint,
        "Location,Size,Rotation,ControlPoint");
    }

    public Vector2D GetControlPoint(UmlNode element)
    {
      // The stored value is an offset from internal point (width, 0). For example, width 100 and
      // offset (10,-5) give internal (110,-5) before the conversion.
      return element.ToExternalCoords(element.Size.MultiplyComponents(1, 0) + element.AbsoluteControlPoint);
    }

    public void SetControlPoint(UmlNode element, Vector2D value)
    {
      // Inverts the getter, so a drag round-trips to the same offset.
      element.AbsoluteControlPoint = element.ToInternalCoords(value) - element.Size.MultiplyComponents(1, 0);
    }
  }
}
