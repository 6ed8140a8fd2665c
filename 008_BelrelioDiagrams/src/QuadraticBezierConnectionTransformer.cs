/*
 * Maps a quadratic Bézier connection to and from logical bounds. Reading uses the bounding box,
 * and setting rebuilds the curve corner to corner. Affine transforms move the control point and
 * both ends.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Трансформер квадратической кривой Безье
    /// </summary>
    [Transformer(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionTransformer : Transformer<QuadraticBezierConnection>
    {

        /// <inheritdoc />
		public override LogicalBounds GetLogicalBounds()
        {
            var rect = Element.GetBoundingBox();
            return new LogicalBounds(rect.Location, rect.Size);
        }

        /// <inheritdoc />
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            var point1 = Element.StartPoint = newLogicalBounds.GetTopLeft();
            var point2 = Element.EndPoint = newLogicalBounds.GetBottomRight();

            // The control point is recomputed, not scaled: the chord is turned 60° and halved, so
            // a chord 100 long puts the control point 50 from point1.
            Element.ControlPoint = point1 + (point2 - point1).Rotate(Math.PI / 3) / 2;
        }

        /// <inheritdoc />
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            Element.ControlPoint = transform.Apply(Element.ControlPoint);
            Element.StartPoint = transform.Apply(Element.StartPoint);
            Element.EndPoint = transform.Apply(Element.EndPoint);
        }

    }

}
