/*
 * Sets up a new Arrow. InitProperties gives it style "Normal" and sizes P1 20, P2 20, P3 40. Drop
 * assigns half those sizes and places a 120-unit horizontal arrow centred on the drop point.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[Initializer(typeof(Arrow))]
	public class ArrowInitializer : Initializer<Arrow>
	{
		public override void InitProperties(Arrow element)
		{
			element.StyleName = "Normal";
			element.P1 = 20;
			element.P2 = 20;
			element.P3 = 40;
		}

		public override void InitPosition(Arrow element, Vector2D startPoint, Vector2D endPoint)
		{
			element.StartPoint = startPoint;
			element.EndPoint = endPoint;
		}

		public override void Drop(Arrow element, Vector2D point)
		{
			element.P1 = 10;
			element.P2 = 10;
			element.P3 = 20;
			InitPosition(element, point - new Vector2D(60, 0), point + new Vector2D(60, 0));
		}

	}
}
