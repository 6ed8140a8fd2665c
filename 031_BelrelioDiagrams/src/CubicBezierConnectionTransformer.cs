/*
 * Maps a cubic Bezier connection to logical bounds given by its bounding box with zero rotation.
 * Setting new bounds rebuilds the curve from top-left to bottom-right, with both control points
 * recomputed by the initializer's formula, so any custom control points are replaced. An affine
 * transform is applied to all four points.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionTransformer : Transformer<CubicBezierConnection>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            Rectangle2D rect = Element.GetBoundingBox();
            return new LogicalBounds(rect.Location, rect.Size, 0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // The end points go to the top-left and bottom-right corners, so the curve always runs
            // along that diagonal.
            Vector2D startPoint = Element.StartPoint = newLogicalBounds.GetTopLeft();
            Vector2D endPoint = Element.EndPoint = newLogicalBounds.GetBottomRight();
            Element.ControlPoint1 = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 3;
            Element.ControlPoint2 = startPoint + (endPoint - startPoint).Rotate(-Math.PI / 3) / 3 * 2;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            Element.ControlPoint1 = transform.Apply(Element.ControlPoint1);
            Element.ControlPoint2 = transform.Apply(Element.ControlPoint2);
            Element.StartPoint = transform.Apply(Element.StartPoint);
            Element.EndPoint = transform.Apply(Element.EndPoint);
        }
    }
}
