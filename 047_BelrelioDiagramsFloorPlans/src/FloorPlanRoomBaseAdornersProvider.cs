/*
 * Gives rooms a diagonal thickness handle and suppresses their connect adorners by overriding that
 * hook with an empty body.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FloorPlans
{
	[AdornersProvider(typeof(FloorPlanRoomBase))]
	public class FloorPlanRoomBaseAdornersProvider : AdornersProvider<FloorPlanRoomBase>
	{
		public override void GetAdorners(FloorPlanRoomBase element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetThicknessControlPoint, SetThicknessControlPoint, "Location,Size,Rotation,Thickness");
		}

		public override void GetConnectAdorners(FloorPlanRoomBase element, IList<Adorner> adorners) { }

	    /// <summary>
	    /// The handle sits outside the top-left corner, at local (-t, -t).
	    /// </summary>
	    public Vector2D GetThicknessControlPoint(FloorPlanRoomBase element)
		{
			return element.ToExternalCoords(new Vector2D(-element.ActualThickness, -element.ActualThickness));
		}

		/// <summary>
		/// The smaller inward offset wins: dragging to local (-12,-5) gives a thickness of 5. A
		/// point inside the corner yields a negative value.
		/// </summary>
		public void SetThicknessControlPoint(FloorPlanRoomBase element, Vector2D value)
		{
			var p = element.ToInternalCoords(value);
			element.ActualThickness = System.Math.Min(-p.X, -p.Y);
		}
	}
}
