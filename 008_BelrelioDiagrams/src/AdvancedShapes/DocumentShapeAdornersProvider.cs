/*
 * Adds one handle near the (Size.X, 0) corner of a document shape that sets CornerX and CornerY
 * from its distances to the Size.X and 0 edges.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(DocumentShape))]
	public class DocumentShapeAdornersProvider : AdornersProvider<DocumentShape>
	{
		public override void GetAdorners(DocumentShape element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotatio,CornerX,CornerY");
		}

		public Vector2D GetControlPoint(DocumentShape element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X - element.AbsoluteDisplacementX, element.AbsoluteDisplacementY));
		}

		public void SetControlPoint(DocumentShape element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value);
			double minSize = Math.Min(element.Size.X, element.Size.Y);
			double xDisplacement = Math.Abs(internalPoint.X - element.Size.X);
			double yDisplacement = Math.Abs(internalPoint.Y);
			// Both distances are divided by the shorter side and clamped to 0..1. With Size (200,
			// 100), a drag to (170, 20) gives CornerX 0.3 and CornerY 0.2.
			element.CornerX = MathUtilities.Clamp(xDisplacement / minSize, 0.0, 1.0);
			element.CornerY = MathUtilities.Clamp(yDisplacement / minSize, 0.0, 1.0);
		}
	}
}
