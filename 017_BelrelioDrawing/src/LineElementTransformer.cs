/*
 * Transformer for line elements that hold only a start point and an end point.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class LineElementTransformer<T> : Transformer<T>
        where T : class, IDrawingElement, ILineElement
    {
        public override LogicalBounds GetLogicalBounds()
        {
            // Location is StartPoint, size is the vector to EndPoint, and rotation is 0; for
            // example (10,10) to (40,30) gives size (30,20), while a line drawn from (10,10) back
            // to (0,0) gives size (-10,-10).
            return new LogicalBounds(Element.StartPoint, Element.EndPoint - Element.StartPoint, 0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // The top-left corner becomes the start and the bottom-right corner the end.
            Element.StartPoint = newLogicalBounds.GetTopLeft();
            Element.EndPoint = newLogicalBounds.GetBottomRight();
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // Both endpoints go through the same transform, so a translation or rotation keeps the
            // line's shape.
            Element.StartPoint = transform.Apply(Element.StartPoint);
            Element.EndPoint = transform.Apply(Element.EndPoint);
        }
    }
}
