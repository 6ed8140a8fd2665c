/*
 * Exposes a single handle bound directly to the ordinate dimension's callout point.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FloorPlans
{
	[AdornersProvider(typeof(FloorPlanOrdinateDimension))]
	public class FloorPlanOrdinateDimensionAdornersProvider : AdornersProvider<FloorPlanOrdinateDimension>
	{
		public override void GetAdorners(FloorPlanOrdinateDimension element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "StartPoint,EndPoint,CalloutSize");
		}

		public Vector2D GetControlPoint(FloorPlanOrdinateDimension element)
		{
			return element.CalloutPoint;
		}

		public void SetControlPoint(FloorPlanOrdinateDimension element, Vector2D value)
		{
			element.CalloutPoint = value;
		}
	}
}
