/*
 * Adds two point handles to a linear dimension. One sits at the right end of the callout and is
 * bound to RightEndCalloutPoint; the other is X-styled and sits at the text position. Both read
 * and write element properties directly, so the element computes the geometry itself.
 */
using System.Collections.Generic;


namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [AdornersProvider(typeof(FloorPlanLinearDimensionBase))]
  public class FloorPlanLinearDimensionBaseAdornersProvider : AdornersProvider<FloorPlanLinearDimensionBase>
  {
    public override void GetAdorners(FloorPlanLinearDimensionBase element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      this.AddAdornerPoint(adorners, element, this.GetCalloutSizeControlPoint, this.SetCalloutSizeControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutWidth");
      // The X style sets this handle apart from the callout one, and its property list adds
      // TextDisplacement to the callout properties.
      this.AddAdornerPoint(adorners, element, this.GetTextDisplacementControlPoint, this.SetTextDisplacementControlPoint, "StartPoint,EndPoint,CalloutSize,CalloutWidth,TextDisplacement", PointAdornerStyle.X);
    }

    public Vector2D GetCalloutSizeControlPoint(FloorPlanLinearDimensionBase element)
    {
      return element.RightEndCalloutPoint;
    }

    public void SetCalloutSizeControlPoint(FloorPlanLinearDimensionBase element, Vector2D value)
    {
      element.RightEndCalloutPoint = value;
    }

    public Vector2D GetTextDisplacementControlPoint(FloorPlanLinearDimensionBase element)
    {
      // The text handle is bound to TextPosition, while the initializer sets TextDisplacement.
      return element.TextPosition;
    }

    public void SetTextDisplacementControlPoint(FloorPlanLinearDimensionBase element, Vector2D value)
    {
      element.TextPosition = value;
    }
  }
}
