/*
 * Adds one point at the end of a UmlObjectLifeline's line to its base handles. The point is
 * refreshed on changes to location, size, rotation or line length.
 */
using System.Collections.Generic;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
  [AdornersProvider(typeof(UmlObjectLifeline))]
  public class UmlObjectLifelineAdornersProvider : AdornersProvider<UmlObjectLifeline>
  {
    public override void GetAdorners(
      UmlObjectLifeline element,
      IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);

      this.AddAdornerPoint(adorners, element,
        this.GetLineControlPoint,
        this.SetLineControlPoint,
        "Location,Size,Rotation,LineLength");
    }

    public Vector2D GetLineControlPoint(UmlObjectLifeline element)
    {
      return element.ToExternalCoords(element.LineEnd);
    }

    public void SetLineControlPoint(UmlObjectLifeline element, Vector2D value)
    {
      // Only the internal Y counts, and horizontal drag is ignored. For example, Y 250 with a
      // height of 50 gives a length of 200.
      element.AbsoluteLineLength = element.ToInternalCoords(value).Y - element.Size.Y;
    }
  }
}
