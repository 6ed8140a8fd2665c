/*
 * Gives an Arrow two drag handles whose positions are worked out from P1, P2 and P3 relative to
 * the start–end line. Dragging a handle turns its new position back into those parameters. The
 * first handle controls P1. The second controls P2 and P3.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[AdornersProvider(typeof(Arrow))]
	public class ArrowAdornersProvider : AdornersProvider<Arrow>
	{
		public override void GetAdorners(Arrow element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetFirstControlPoint, SetFirstControlPoint, "StartPoint,EndPoint,P1,P2,P3");
			this.AddAdornerPoint(adorners, element, GetSecondControlPoint, SetSecondControlPoint, "StartPoint,EndPoint,P1,P2,P3");
		}

		public Vector2D GetFirstControlPoint(Arrow element)
		{
			// The handle sits at the midpoint of the line, pushed out along the unit direction
			// rotated by 90 degrees by P1. With P1 = 20 it is 20 units off the line.
			Vector2D dir = element.EndPoint - element.StartPoint;
			return (element.StartPoint + element.EndPoint) / 2 +
					   dir.GetNormalized().Rotate(Math.PI / 2) * element.P1;
		}

		public void SetFirstControlPoint(Arrow element, Vector2D value)
		{
			Vector2D dir = element.EndPoint - element.StartPoint;
			// The drag offset from the midpoint is projected onto the perpendicular and its length
			// becomes P1. Because a length is taken, a point on either side of the line gives the
			// same value.
			element.P1 = Math.Max(0, ((value - (element.StartPoint + element.EndPoint) / 2).GetProjection(dir.Angle + Math.PI / 2)).Length);
		}

		public Vector2D GetSecondControlPoint(Arrow element)
		{
			Vector2D dir = element.EndPoint - element.StartPoint;
			// Starts at the end point, steps back along the line by P3, then moves out
			// perpendicular by P1 + P2.
			return element.EndPoint - dir.GetNormalized() * element.P3 +
					   dir.GetNormalized().Rotate(Math.PI / 2) * (element.P2 + element.P1);
		}

		public void SetSecondControlPoint(Arrow element, Vector2D value)
		{
			Vector2D dir = element.EndPoint - element.StartPoint;
			// P2 is the perpendicular distance minus P1, floored at 0. With P1 = 20, a drag to
			// distance 35 gives P2 = 15. P3 is the distance along the line back from the end.
			element.P2 = Math.Max(0, ((value - (element.StartPoint + element.EndPoint) / 2).GetProjection(dir.Angle + Math.PI / 2)).Length - element.P1);
			element.P3 = Math.Max(0, ((value - element.EndPoint).GetProjection(dir.Angle)).Length);
		}
	}
}
