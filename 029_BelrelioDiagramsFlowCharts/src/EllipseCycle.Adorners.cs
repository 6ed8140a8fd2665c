/*
 * Adds four handles to an elliptical cycle. One handle sets the ellipse radii. The other three
 * forward the dragged point to the arrow-width, total-length and cap control points of the cycle's
 * first part. The forwarding handles share FirstPart. With no usable first part, their getters
 * fall back to the cycle's Center and their setters do nothing.
 */
using Belrelio.Diagrams.FlowCharts; using Belrelio;
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(EllipseCycle))]
	public class EllipseCycleAdornersProvider : AdornersProvider<EllipseCycle>
	{
		
		public override void GetAdorners(EllipseCycle element, System.Collections.Generic.IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			
			AddAdornerPoint(adorners, element,
				GetEllipseRadiusControlPoint,
				SetEllipseRadiusControlPoint,
				"Center,Radius,StartAngle,EllipseRadiusX,EllipseRadiusY"
				);
			
			AddAdornerPoint(adorners, element,
				GetArrowWidthControlPoint,
				SetArrowWidthControlPoint,
				"Center,Radius,StartAngle,ArrowWidth,ArrowTotalLength,ArrowCapLength,ArrowCapWidth"
				);
			
			AddAdornerPoint(adorners, element,
				GetArrowTotalLengthControlPoint,
				SetArrowTotalLengthControlPoint,
				"Center,Radius,StartAngle,ArrowWidth,ArrowTotalLength,ArrowCapLength,ArrowCapWidth"
				);
			
			AddAdornerPoint(adorners, element,
				GetArrowCapControlPoint,
				SetArrowCapControlPoint,
				"Center,Radius,StartAngle,ArrowWidth,ArrowTotalLength,ArrowCapLength,ArrowCapWidth"
				);
		}
		
		
		public Vector2D GetEllipseRadiusControlPoint(EllipseCycle element)
		{
			double angle = element.StartAngle;
			double radius = element.Radius;
			double radiusX = element.AbsoluteEllipseRadiusX;
			double radiusY = element.AbsoluteEllipseRadiusY;
			// Scaling both radii by 1/√2 puts the handle on the diagonal of the ellipse's bounding
			// box, offset from the point at StartAngle on the main radius.
			double mulSqrtHalf = 1 / Math.Sqrt(2);
			
			return element.Center +
					Vector2D.FromPolar(radius, angle) +
					new Vector2D(radiusX * mulSqrtHalf, radiusY * mulSqrtHalf);
		}
		public void SetEllipseRadiusControlPoint(EllipseCycle element, Vector2D value)
		{
			// A main radius this close to zero leaves the ellipse radii unchanged.
			if (Math.Abs(element.Radius) < 1E-09)
				return;
			
			double angle = element.StartAngle;
			double radius = element.Radius;
			double mulSqrtHalf = 1 / Math.Sqrt(2);
			
			// Inverts the getter: removing the centre and the polar point leaves only the diagonal
			// offset.
			Vector2D delta = value - element.Center -
						Vector2D.FromPolar(radius, angle);
			// Dividing by 1/√2 multiplies by √2. An offset of 14.14 therefore gives a radius of
			// 20, whose handle the getter places 14.14 out again.
			element.AbsoluteEllipseRadiusX = delta.X / mulSqrtHalf;
			element.AbsoluteEllipseRadiusY = delta.Y / mulSqrtHalf;		
		}
		public Vector2D GetArrowWidthControlPoint(EllipseCycle element)
		{
			EllipseCyclePart part = FirstPart(element);
			return part == null ? element.Center : part.ArrowWidthControlPoint;
		}
		public void SetArrowWidthControlPoint(EllipseCycle element, Vector2D value)
		{
			EllipseCyclePart part = FirstPart(element);
			if (part == null)
				return;
			part.ArrowWidthControlPoint = value;
		}
		public Vector2D GetArrowTotalLengthControlPoint(EllipseCycle element)
		{
			EllipseCyclePart part = FirstPart(element);
			return part == null ? element.Center : part.ArrowTotalLengthControlPoint;
		}
		public void SetArrowTotalLengthControlPoint(EllipseCycle element, Vector2D value)
		{
			EllipseCyclePart part = FirstPart(element);
			if (part == null)
				return;
			part.ArrowTotalLengthControlPoint = value;
		}
		public Vector2D GetArrowCapControlPoint(EllipseCycle element)
		{
			EllipseCyclePart part =  FirstPart(element);
			return part == null ? element.Center : part.ArrowCapControlPoint;
		}
		public void SetArrowCapControlPoint(EllipseCycle element, Vector2D value)
		{
			EllipseCyclePart part = FirstPart(element);
			if (part == null)
				return;
			part.ArrowCapControlPoint = value;
		}
		private EllipseCyclePart FirstPart(EllipseCycle element)
		{
			if (element.Elements == null || element.Elements.Count == 0)
				return null;
			// Returns null when the first element is not an EllipseCyclePart, so a mixed first
			// item also disables the arrow handles.
			return element.Elements[0] as EllipseCyclePart;
		}		
	}
}
