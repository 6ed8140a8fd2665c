/*
 * Adds one handle on the vertical centre line that sets a cone's AbsoluteRadiusY, placed 2 ×
 * AbsoluteRadiusY in from the Size.Y edge.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(Cone))]
	public class ConeAdornersProvider : AdornersProvider<Cone>
	{
		public override void GetAdorners(Cone element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,RadiusY");
		}

		public Vector2D GetControlPoint(Cone element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X / 2.0, element.Size.Y - 2 * element.AbsoluteRadiusY));
		}

		public void SetControlPoint(Cone element, Vector2D value)
		{
			var internalPoint = element.ToInternalCoords(value);
			// Inverse of GetControlPoint using only Y: with Size.Y 100, a drag to y 60 gives
			// radius (100 − 60) / 2 = 20.
			element.AbsoluteRadiusY = (element.Size.Y - internalPoint.Y) / 2.0;
		}
	}
}
