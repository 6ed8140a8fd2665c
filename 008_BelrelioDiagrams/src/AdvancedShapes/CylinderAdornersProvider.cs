/*
 * Adds one handle on the vertical centre line that sets a cylinder's AbsoluteRadiusY, sitting at y
 * = 2 × AbsoluteRadiusY.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(Cylinder))]
	public class CylinderAdornersProvider : AdornersProvider<Cylinder>
	{
		public override void GetAdorners(Cylinder element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,RadiusY");
		}

		public Vector2D GetControlPoint(Cylinder element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X / 2.0, 2 * element.AbsoluteRadiusY));
		}

		public void SetControlPoint(Cylinder element, Vector2D value)
		{
			// Only the Y of the drag counts: y 40 in internal coordinates gives radius 20, the
			// inverse of GetControlPoint.
			element.AbsoluteRadiusY = element.ToInternalCoords(value).Y / 2.0;
		}
	}
}
