/*
 * Gives a BentArrow three drag handles: the bend control point, the arrow head, and the width.
 * Every getter and setter first checks for a degenerate arrow, where start and end are within
 * 1e-9, and then returns StartPoint or does nothing. Each setter turns a dragged position back
 * into the arrow's properties.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[AdornersProvider(typeof(BentArrow))]
	public class BentArrowAdornersProvider : AdornersProvider<BentArrow>
	{
		public override void GetAdorners(BentArrow element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "StartPoint,EndPoint,HeadAngle,ArrowWidth,HeadLength,ControlPoint");
			this.AddAdornerPoint(adorners, element, GetHeadControlPoint, SetHeadControlPoint, "StartPoint,EndPoint,HeadAngle,ArrowWidth,HeadLength,ControlPoint");
			this.AddAdornerPoint(adorners, element, GetWidthControlPoint, SetWidthControlPoint, "StartPoint,EndPoint,HeadAngle,ArrowWidth,HeadLength,ControlPoint");
		}

		public Vector2D GetControlPoint(BentArrow element)
		{
			return element.ActualControlPoint;
		}

		public void SetControlPoint(BentArrow element, Vector2D value)
		{
			Vector2D startPoint = element.StartPoint;
			Vector2D endPoint = element.EndPoint;

			// A zero-length arrow has no line to project onto, so the drag is ignored.
			if ((startPoint - endPoint).Length < 1e-9)
				return;

			// The projection is placed on the start–end line as a parameter. A value below 0 or
			// above 1 means it lies beyond the start or the end.
			Vector2D p = value.GetProjection(element.StartPoint, element.EndPoint);
			var param = GeometryUtilities.GetParamOfPointOnLine(startPoint, endPoint, p);
			if (param < 0 || param > 1)
			{
				// Past an end, the point is accepted only if it makes more than 5 degrees with the
				// line at the nearer end. A point almost in line with the shaft leaves the old
				// control point unchanged.
				if (Math.Abs(GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(value, param < 0 ? startPoint : endPoint, p))) > 5)
					element.ActualControlPoint = value;
			}
			else
				element.ActualControlPoint = value;
		}

		public Vector2D GetHeadControlPoint(BentArrow element)
		{
			Vector2D arrowDir = element.StartPoint - element.EndPoint;
			if (arrowDir.Length < 1e-9)
				return element.StartPoint;

			// Round arrows take the head direction from RoundControlPoint, with the head angle
			// negated.
			if (element.IsRound)
				return BentArrow.GetHead1(element.EndPoint, element.RoundControlPoint - element.EndPoint,
					-element.ActualHeadAngle, element.HeadLength);

			// Otherwise the head handle is the direction from the end toward the control point,
			// turned by the head angle and scaled to HeadLength from the end.
			Vector2D headDir = element.ActualControlPoint - element.EndPoint;
			Vector2D headDir2 = headDir.Rotate(element.ActualHeadAngle);
			Vector2D delta = headDir2.GetNormalized() * element.HeadLength;
			return element.EndPoint + delta;
		}

		public void SetHeadControlPoint(BentArrow element, Vector2D value)
		{
			// HeadLength becomes the distance from the end. A drag onto the end point itself is
			// ignored.
			double l = (value - element.EndPoint).Length;
            if (l < 1e-9 || (element.StartPoint - element.EndPoint).Length < 1e-9)
                return;

            element.HeadLength = l;
			// The angle is measured at the end point, between the dragged point and
			// GeneralControlPoint.
			element.ActualHeadAngle = GeometryUtilities.GetAngleBy3Points(value, element.EndPoint, element.GeneralControlPoint);
		}

		public Vector2D GetWidthControlPoint(BentArrow element)
		{
            if ((element.StartPoint - element.EndPoint).Length < 1e-9)
                return element.StartPoint;

            // Double-sided arrows put the width handle on the start head through GetHead2. Other
            // arrows put it perpendicular to the shaft at the start, half the width out.
            if (element.DoubleSided)
				return BentArrow.GetHead2(element.StartPoint, element.GeneralControlPoint - element.StartPoint,
					-element.ActualHeadAngle, element.HeadLength, element.ArrowWidth);
			else
				return BentArrow.GetHead1(element.StartPoint, element.GeneralControlPoint - element.StartPoint,
					-Math.PI / 2, element.ArrowWidth / 2);
        }

		public void SetWidthControlPoint(BentArrow element, Vector2D value)
		{
            if ((element.StartPoint - element.EndPoint).Length < 1e-9)
                return;

            // The handle sits half the width from the start–control-point line, so the distance is
            // doubled. A point 8 units away gives a width of 16.
            element.ArrowWidth = GeometryUtilities.GetDistanceToLine(value, element.StartPoint, element.GeneralControlPoint) * 2;
        }
	}
}
