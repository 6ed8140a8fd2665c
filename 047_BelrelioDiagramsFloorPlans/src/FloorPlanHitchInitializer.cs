/*
 * Sets up newly created hitch elements: style "Normal", placement from a drawn start–end stroke,
 * or a scaled default when dropped at a point.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FloorPlans
{
	[Initializer(typeof(FloorPlanHitch))]
	public class FloorPlanHitchInitializer : Initializer<FloorPlanHitch>
	{
		public override void InitProperties(FloorPlanHitch element)
		{
			base.InitProperties(element);
			element.StyleName = "Normal";
		}

		/// <summary>
		/// The hitch spans the drawn stroke. For example, from (0,0) to (6,8) it gets center (3,4)
		/// and width 10.
		/// </summary>
		public override void InitPosition(FloorPlanHitch element, Vector2D startPoint, Vector2D endPoint)
		{
			base.InitPosition(element, startPoint, endPoint);
			element.Center = (startPoint + endPoint) / 2;
			element.AbsoluteWidth = (startPoint - endPoint).Length;
		}

		/// <summary>
		/// The scaling runs after base.Drop, so it multiplies whatever width and thickness the base
		/// leaves: width by 2.5 and thickness by 4.
		/// </summary>
		public override void Drop(FloorPlanHitch element, Vector2D point)
		{
			base.Drop(element, point);
			element.Center = point;
			element.AbsoluteWidth *= 2.5;
			element.Thickness *= 4;
		}
	}
}
