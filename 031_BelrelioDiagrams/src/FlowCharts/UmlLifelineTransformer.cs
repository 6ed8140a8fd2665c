/*
 * Treats a UmlLifeline as the box spanned by its two end points. Setting bounds puts the start at
 * the top-left corner and the end at the bottom-right, then resets the control points.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  [Transformer(typeof(UmlLifeline))]
  public class UmlLifelineTransformer : Transformer<UmlLifeline>
  {
    public override LogicalBounds GetLogicalBounds()
    {
      // Bounds come from the end points only, since SetLogicalBounds puts them on the corners.
      Rectangle2D box = new Rectangle2D(Element.StartPoint, Element.EndPoint - Element.StartPoint).GetPositiveRectangle();
      return new LogicalBounds(box.Location, box.Size);
    }

    public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
    {
      Element.StartPoint = newLogicalBounds.GetTopLeft();
      Element.EndPoint = newLogicalBounds.GetBottomRight();
      Element.ResetControlPoints();
    }

    /// <summary>
    /// Only the two ends are moved here; unlike in SetLogicalBounds, the control points are not
    /// reset.
    /// </summary>
    public override void ApplyAffineTransform(AffineTransform transform)
    {
      Element.StartPoint = transform.Apply(Element.StartPoint);
      Element.EndPoint = transform.Apply(Element.EndPoint);
    }
  }
}
