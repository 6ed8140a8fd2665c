/*
 * Gives a UmlLifeline two draggable points for its curve control points, plus a handle for its
 * text, after the base handles. The handles read and write the absolute control-point properties.
 * Their refresh lists, however, name the relative ones.
 */
using System.Collections.Generic;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
  [AdornersProvider(typeof(UmlLifeline))]
  public class UmlLifelineAdornersProvider : AdornersProvider<UmlLifeline>
  {
    public override void GetAdorners(
      UmlLifeline element,
      IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);

      // Each control point handle is redrawn when either end or its own control point changes.
      this.AddAdornerPoint(adorners, element,
        this.GetFirstControlPoint,
        this.SetFirstControlPoint,
        "StartPoint,EndPoint,RelativeControlPoint1");
      this.AddAdornerPoint(adorners, element,
        this.GetSecondControlPoint,
        this.SetSecondControlPoint,
        "StartPoint,EndPoint,RelativeControlPoint2");

      // This handle moves TextPosition, the same spot where the design-time text editor opens.
      adorners.Add(new ConnectionTextPositionAdorner(Container, element));
    }

    public Vector2D GetFirstControlPoint(UmlLifeline element)
    {
      return element.AbsoluteContolPoint1;
    }

    public void SetFirstControlPoint(UmlLifeline element, Vector2D value)
    {
      element.AbsoluteContolPoint1 = value;
    }

    public Vector2D GetSecondControlPoint(UmlLifeline element)
    {
      return element.AbsoluteContolPoint2;
    }

    public void SetSecondControlPoint(UmlLifeline element, Vector2D value)
    {
      element.AbsoluteContolPoint2 = value;
    }
  }
}
