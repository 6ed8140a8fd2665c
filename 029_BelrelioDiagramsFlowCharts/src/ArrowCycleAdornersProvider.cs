/*
 * Gives an ArrowCycle three draggable adorner points: one for radius displacement, one for cap
 * displacement and one for clearance. Each point is registered with a getter that places it from
 * the element's geometry, a setter that turns a dragged position back into a relative value, and a
 * comma-separated list of property names. The cap and clearance points are read from the first
 * item of Elements. When Elements is empty or that item is not an ArrowCyclePart, the getters
 * return Center and the setters change nothing.
 */
using System;
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(ArrowCycle))]
	public class ArrowCycleAdornersProvider : AdornersProvider<ArrowCycle>
	{
		public override void GetAdorners(ArrowCycle element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, GetRadiusDisplacementControlPoint, SetRadiusDisplacementControlPoint, "Center,Radius,StartAngle,RadiusDisplacement,Clearance");

			this.AddAdornerPoint(adorners, element, GetCapDisplacementControlPoint, SetCapDisplacementControlPoint, "Center,Radius,StartAngle,RadiusDisplacement,CapDisplacement,Clearance");

			this.AddAdornerPoint(adorners, element, GetClearanceControlPoint, SetClearanceControlPoint, "Center,Radius,StartAngle,RadiusDisplacement,CapDisplacement,Clearance");
		}

		public Vector2D GetRadiusDisplacementControlPoint(ArrowCycle element)
		{
			// The point sits on the StartAngle ray, Radius*(1-ActualRadiusDisplacement) from
			// Center. With Radius 100 and displacement 0.2 it lies 80 away.
			return element.Center + Vector2D.FromPolar(element.Radius * (1 - element.ActualRadiusDisplacement), element.StartAngle);
		}

		public void SetRadiusDisplacementControlPoint(ArrowCycle element, Vector2D value)
		{
			// Skips a near-zero Radius, because the next line divides by it.
			if (Math.Abs(element.Radius) < 1e-9)
				return;
			// The drag distance is capped at Radius. With Radius 100, a drag 70 from Center gives
			// 0.3, and any drag at 100 or beyond gives 0.
			element.ActualRadiusDisplacement = 1 - Math.Min(element.Radius, (element.Center - value).Length) / element.Radius;
		}

		public Vector2D GetCapDisplacementControlPoint(ArrowCycle element)
		{
			if (element.Elements.Count == 0) return element.Center;
			var part = element.Elements[0] as ArrowCyclePart;
			if (part == null) return element.Center;

			return part.CapDisplacementPoint;
		}

		public void SetCapDisplacementControlPoint(ArrowCycle element, Vector2D value)
		{
			if (element.Elements.Count == 0) return;
			var part = element.Elements[0] as ArrowCyclePart;
			if (part == null) return;

			var p1 = part.CapCenterPoint;
			var p2 = value;
			var p3 = element.Center;
			// The angle GeometryUtilities returns for cap center, Center and dragged point is
			// stored as a fraction of the part's DeltaAngle.
			var angle = GeometryUtilities.GetAngleBy3Points(p1, p3, p2);
			element.RelativeCapDisplacement = (angle / part.DeltaAngle);
		}

		public Vector2D GetClearanceControlPoint(ArrowCycle element)
		{
			if (element.Elements.Count == 0) return element.Center;
			var part = element.Elements[0] as ArrowCyclePart;
			if (part == null) return element.Center;

			return part.CapCenterPoint;
		}

		public void SetClearanceControlPoint(ArrowCycle element, Vector2D value)
		{
			if (element.Elements.Count == 0) return;
			var part = element.Elements[0] as ArrowCyclePart;
			if (part == null) return;

			// This is one sector of the full circle, so Count 4 gives π/2. The reference point
			// lies on the circle half a sector past the part's Angle, and the angle to it is
			// stored as a fraction of one sector.
			var deltaAngle = Math.PI * 2 / element.Count;
			var p1 = value;
			var p2 = element.Center + Vector2D.FromPolar(element.Radius, part.Angle + deltaAngle / 2);
			var p3 = element.Center;
			var angle = GeometryUtilities.GetAngleBy3Points(p1, p3, p2);
			element.RelativeClearance = (angle / deltaAngle);
		}
	}
}
