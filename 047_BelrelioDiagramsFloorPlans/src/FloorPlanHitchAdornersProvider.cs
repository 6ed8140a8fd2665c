/*
 * Builds the interactive handles for a hitch element. There are width handles at both ends and a
 * draggable center connection point. There are two rotate handles, of which only one is visible at
 * a time depending on whether the hitch is hooked. There is also a thickness handle placed
 * perpendicular to the hitch line, whose getter and setter are inverses of each other.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
	[AdornersProvider(typeof(FloorPlanHitch))]
	public class FloorPlanHitchAdornersProvider : AdornersProvider<FloorPlanHitch>
	{
		public override void GetAdorners(FloorPlanHitch element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			adorners.Add(new ResizeAdorner(Container, element, ResizePoint.CenterLeft));
			adorners.Add(new ResizeAdorner(Container, element, ResizePoint.CenterRight));
			adorners.Add(new ConnectPointAdorner(Container, element, element.CenterPort, 
												 () => element.Center, 
												 p => { element.Center = p; }));


			// The remote rotate handle shows only while the hitch is free. Visibility is
			// re-checked when Center changes, because that can change the hooked state.
			var adorner = RotateAdorner.CreateRemoteRotateAdorner(Container, element);
			adorner.GetIsVisible = () => !element.IsHooked;
			adorner.IsVisibleTriggers = "Center";

			// This hooked variant is the exact complement, so exactly one rotate handle is ever
			// shown.
			var hookedAdorner = new FloorPlanHitchHookedRotateAdorner(Container, element);
			hookedAdorner.GetIsVisible = () => element.IsHooked;
			hookedAdorner.IsVisibleTriggers = "Center";

			adorners.Add(adorner);
			adorners.Add(hookedAdorner);

			// The thickness handle is hidden while the hitch is hooked, and it re-checks that
			// visibility on Center changes like the rotate handles do.
			this.AddAdornerPoint(adorners, element, GetThicknessControlPoint, SetThicknessControlPoint, "Center,Width,Rotation,RotationInvert,Thickness", () => !element.IsHooked, "Center");
		}

		public override void GetHighlightAdorners(FloorPlanHitch element, IList<Adorner> adorners)
		{
			base.GetHighlightAdorners(element, adorners);
			adorners.Add(new SmartTagsAdorner(Container, element));
		}

		/// <summary>
		/// The handle sits at the right end, offset perpendicular to the left–right line by half
		/// the thickness. For example, with ends (0,0) and (10,0) and thickness 4, it lies 2 units
		/// off the line at x = 10.
		/// </summary>
		public Vector2D GetThicknessControlPoint(FloorPlanHitch element)
		{
			var p1 = element.LeftCenterPoint;
			var p2 = element.RightCenterPoint;
			return p2 + ((p2 - p1).Rotate(System.Math.PI/2).GetReScaleVector(element.Thickness/2));
		}

		/// <summary>
		/// This inverts the getter: the thickness becomes twice the point's distance from the
		/// center line. Dragging the handle 2 units off the line therefore gives 4.
		/// </summary>
		public void SetThicknessControlPoint(FloorPlanHitch element, Vector2D value)
		{
			element.Thickness = 2 * GeometryUtilities.GetDistanceToLine(value, element.LeftCenterPoint, element.RightCenterPoint);
		}
	}
}
