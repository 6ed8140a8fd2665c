/*
 * Adds two drag handles to an Arrow. Both are positioned in a frame built from the
 * StartPoint-to-EndPoint direction and that direction rotated by 90 degrees. The first handle sits
 * P1 out from the midpoint. The second sits P3 back from EndPoint and P1+P2 out. Setters project
 * the dragged point back onto those axes.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using System.Linq;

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
			var diff = element.EndPoint - element.StartPoint;

			return (element.StartPoint + element.EndPoint)/2 + diff.GetNormalized().Rotate(Math.PI / 2) * element.P1;
		}

		public void SetFirstControlPoint(Arrow element, Vector2D value)
		{
			var diff = element.EndPoint - element.StartPoint;
			// The projection's length is unsigned, so dragging to either side of the line gives
			// the same P1.
			element.P1 = Math.Max(0, (value - (element.StartPoint + element.EndPoint) / 2).GetProjection(diff.Angle + Math.PI / 2).Length);
		}

		public Vector2D GetSecondControlPoint(Arrow element)
		{
			var diff = element.EndPoint - element.StartPoint;

			return element.EndPoint - diff.GetNormalized() * element.P3 + diff.GetNormalized().Rotate(Math.PI / 2) * (element.P2 + element.P1);
		}

		public void SetSecondControlPoint(Arrow element, Vector2D value)
		{
			var diff = element.EndPoint - element.StartPoint;

			// P2 is measured beyond the current P1. Example: with P1 20, a drag 35 out gives P2
			// 15, and a drag 10 out gives 0 after clamping.
			element.P2 = Math.Max(0, (value - (element.StartPoint + element.EndPoint) / 2).GetProjection(diff.Angle + Math.PI / 2).Length - element.P1);
			// P3 is the distance along the arrow's axis between the dragged point and EndPoint.
			element.P3 = Math.Max(0, (value - (element.EndPoint)).GetProjection(diff.Angle).Length);
		}
	}
}
