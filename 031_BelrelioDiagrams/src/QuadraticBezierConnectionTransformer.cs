/*
 * Maps a quadratic Bezier connection onto logical bounds. The bounds are its unrotated bounding
 * box. Setting bounds puts the ends on the top-left and bottom-right corners and rebuilds the
 * control point, and affine transforms move all three points.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Transformer for <see cref="QuadraticBezierConnection"/>.
    /// </summary>
	[Transformer(typeof(QuadraticBezierConnection))]
	public class QuadraticBezierConnectionTransformer : Transformer<QuadraticBezierConnection>
	{
		/// <inheritdoc/>
		public override LogicalBounds GetLogicalBounds()
		{
            Rectangle2D bounds = Element.GetBoundingBox();
            return new LogicalBounds(bounds.Location, bounds.Size, 0);
		}

		/// <inheritdoc/>
		public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			Vector2D startPoint = Element.StartPoint = newLogicalBounds.GetTopLeft();
			Vector2D endPoint = Element.EndPoint = newLogicalBounds.GetBottomRight();
			// The control point is the start plus half the start-to-end vector rotated by π/3, so
			// the earlier curve shape is discarded. For example, a start of (0,0) and an end of
			// (100,0) give about (25, ±43.3), with the sign depending on Rotate's direction.
			Element.ControlPoint = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 2;
		}

		/// <inheritdoc/>
		public override void ApplyAffineTransform(AffineTransform transform)
		{
			Element.ControlPoint = transform.Apply(Element.ControlPoint);
			Element.StartPoint = transform.Apply(Element.StartPoint);
			Element.EndPoint = transform.Apply(Element.EndPoint);
		}
	}
}
