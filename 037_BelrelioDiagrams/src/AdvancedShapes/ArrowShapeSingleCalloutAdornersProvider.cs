/*
 * Adds three drag handles to an ArrowShapeSingleCallout. Each handle is a getter/setter pair that
 * converts between a shape property and a point, using ToExternalCoords and ToInternalCoords. The
 * rectangle handle sits on the top edge, measured leftward from the right-hand side. The width
 * handle shares its X and is inset vertically. The cap handle is offset from the vertical centre
 * line. Setters write the absolute properties.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(ArrowShapeSingleCallout))]
	public class ArrowShapeSingleCalloutAdornersProvider : AdornersProvider<ArrowShapeSingleCallout>
	{
		public override void GetAdorners(ArrowShapeSingleCallout element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetRectangleControlPoint, SetRectangleControlPoint, "Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");
			this.AddAdornerPoint(adorners, element, GetWidthControlPoint, SetWidthControlPoint, "Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");
			this.AddAdornerPoint(adorners, element, GetCapControlPoint, SetCapControlPoint, "Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");
		}

		public Vector2D GetRectangleControlPoint(ArrowShapeSingleCallout element)
		{
			// The factor 1-RelativeRectangleSize counts the rectangle from the right edge, so a
			// larger rectangle moves the handle left.
			return element.ToExternalCoords(element.Size.MultiplyComponents(1-element.RelativeRectangleSize, 0));
		}

		public void SetRectangleControlPoint(ArrowShapeSingleCallout element, Vector2D value)
		{
			// Example: with Size.X 200, a drag to internal X 150 gives AbsoluteRectangleSize 50.
			element.AbsoluteRectangleSize = element.Size.X - element.ToInternalCoords(value).X;
		}

		public Vector2D GetWidthControlPoint(ArrowShapeSingleCallout element)
		{
			return element.ToExternalCoords(element.Size.MultiplyComponents(1 - element.RelativeRectangleSize, element.RelativeArrowWidth));
		}

		public void SetWidthControlPoint(ArrowShapeSingleCallout element, Vector2D value)
		{
			// Width is the inset from the nearer horizontal edge, so dragging above or below the
			// centre line is equivalent.
			element.AbsoluteArrowWidth = element.Size.Y/2 - Math.Abs(element.ToInternalCoords(value).Y - element.Size.Y/2);
		}

		public Vector2D GetCapControlPoint(ArrowShapeSingleCallout element)
		{
			return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeArrowCap.X, 0.5 + element.RelativeArrowCap.Y));
		}

		public void SetCapControlPoint(ArrowShapeSingleCallout element, Vector2D value)
		{
			// Subtracting the centre (0, Size.Y/2) and taking absolute components mirrors the cap
			// about the centre line. With Size.Y 100, drags to internal (30, 20) or (30, 80) both
			// give (30, 30).
			element.AbsoluteArrowCap = (element.ToInternalCoords(value) - new Vector2D(0, element.Size.Y/2)).AbsComponents();
		}
	}
}
