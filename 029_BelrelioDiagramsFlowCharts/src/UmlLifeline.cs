/*
 * Lets a UmlLifeline, stored as a start and an end point, be resized, transformed and dropped like
 * a box. The transformer uses the line's bounding box as its logical bounds and writes new bounds
 * back as a top-left start and a bottom-right end. The initializer gives new lifelines the
 * Connection style and a default vertical length.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Transformer(typeof(UmlLifeline))]
    public class UmlLifelineTransformer: Transformer<UmlLifeline>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            Rectangle2D boundingBox = Element.GetBoundingBox();
            return new LogicalBounds(boundingBox.Location, boundingBox.Size, 0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Any bounds become a line from top-left to bottom-right, after which the control
            // points are reset.
            Element.StartPoint = newLogicalBounds.GetTopLeft();
            Element.EndPoint = newLogicalBounds.GetBottomRight();
            Element.ResetControlPoints();
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // Only the two endpoints are transformed here; unlike SetLogicalBounds, the control
            // points are not reset.
            Element.StartPoint = transform.Apply(Element.StartPoint);
            Element.EndPoint = transform.Apply(Element.EndPoint);
        }
    }
    [Initializer(typeof(UmlLifeline))]
    public class UmlLifelineInitializer: Initializer<UmlLifeline>
    {
        public override void InitProperties(UmlLifeline element)
        {
            base.InitProperties(element);
            element.StyleName = "Connection";
        }
        public override void InitPosition(UmlLifeline element, Vector2D startPoint, Vector2D endPoint)
        {
            base.InitPosition(element, startPoint, endPoint);
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
        }
        public override void Drop(UmlLifeline element, Vector2D point)
        {
            base.Drop(element, point);
            element.StartPoint = point - new Vector2D(0, 60);
            element.EndPoint = point + new Vector2D(0, 60);
            element.ResetControlPoints();
        }
    }
}
