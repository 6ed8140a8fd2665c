/*
 * Maps a cubic Bézier connection to and from logical bounds. Reading uses the bounding box.
 * Setting rebuilds the curve from the top-left corner to the bottom-right. Affine transforms move
 * all four defining points.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Трансформер кубической кривой Безье
	/// </summary>
	[Transformer(typeof(CubicBezierConnection))]
	public class CubicBezierConnectionTransformer : Transformer<CubicBezierConnection>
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

			// Control points are recomputed rather than scaled. The chord is turned 60° each way
			// and cut to a third or two thirds, so a chord 90 long puts ControlPoint1 30 from
			// point1 and ControlPoint2 60 from it.
			Element.ControlPoint1 = point1 + (point2 - point1).Rotate(Math.PI / 3) / 3;

			Element.ControlPoint2 = point1 + (point2 - point1).Rotate(-Math.PI / 3) / 3 * 2;
		}

		/// <inheritdoc />
		public override void ApplyAffineTransform(AffineTransform transform)
		{
			Element.ControlPoint1 = transform.Apply(Element.ControlPoint1);
			Element.ControlPoint2 = transform.Apply(Element.ControlPoint2);
			Element.StartPoint = transform.Apply(Element.StartPoint);
			Element.EndPoint = transform.Apply(Element.EndPoint);
		}

    }

}
