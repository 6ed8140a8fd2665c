/*
 * Lets the user drag two handles along the ellipse inscribed in an arc's Size box to set its
 * StartAngle and EndAngle. Each getter places a handle on that ellipse in internal coordinates and
 * maps it out with ToExternalCoords. Each setter maps the drag back with ToInternalCoords and
 * recovers the angle with Atan2, so any point on the same ray from the centre gives the same
 * angle.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(ArcBase))]
	public class ArcBaseAdornersProvider : AdornersProvider<ArcBase>
	{
		public override void GetAdorners(ArcBase element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetStartControlPoint, this.SetStartControlPoint, "Location,Size,Rotation,StartAngle");
			this.AddAdornerPoint(adorners, element, this.GetEndControlPoint, this.SetEndControlPoint, "Location,Size,Rotation,EndAngle");
		}

		public Vector2D GetStartControlPoint(ArcBase element)
		{
			double radians = GeometryUtilities.ConvertToRadians(element.StartAngle);
			// For Size (100, 50) and StartAngle 90 this gives (0, 50) / 2 + (50, 25) = (50, 50),
			// the midpoint of the Size.Y edge.
			Vector2D internalPoint = new Vector2D(element.Size.X * Math.Cos(radians), element.Size.Y * Math.Sin(radians)) / 2.0 + element.Size / 2.0;
			return element.ToExternalCoords(internalPoint);
		}

		public void SetStartControlPoint(ArcBase element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value) - (Vector2D)element.Size / 2.0;
			// Crossing the sizes undoes the ellipse scaling, so a getter point (Sx·cos t/2, Sy·sin
			// t/2) gives back t. The angle stored is in (-180, 180] degrees.
			double newValue = Math.Atan2(internalPoint.Y * element.Size.X, internalPoint.X * element.Size.Y);
			element.StartAngle = GeometryUtilities.ConvertToDegrees(newValue);
		}

		public Vector2D GetEndControlPoint(ArcBase element)
		{
			double radians = GeometryUtilities.ConvertToRadians(element.EndAngle);
			Vector2D internalPoint = new Vector2D(element.Size.X * Math.Cos(radians), element.Size.Y * Math.Sin(radians)) / 2.0 + element.Size / 2.0;
			return element.ToExternalCoords(internalPoint);
		}

		public void SetEndControlPoint(ArcBase element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value) - (Vector2D)element.Size / 2.0;
			double newValue = Math.Atan2(internalPoint.Y * element.Size.X, internalPoint.X * element.Size.Y);
			element.EndAngle = GeometryUtilities.ConvertToDegrees(newValue);
		}
	}
}
